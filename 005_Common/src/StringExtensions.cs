/*
 * Maps configuration strings to the types and enum-like values used by the client: entity codes,
 * data types, selection types, command sites and paint styles. It also substitutes placeholders in
 * directory paths. Every switch compares case-sensitively and falls back instead of throwing on an
 * unknown string, each in its own way: it passes the text through, chooses String, builds a new
 * value from the text, or picks a default.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.Connectivity.Explorer.Extensibility;
using log4net;

namespace Common
{
    public static class StringExtensions
    {
        /// <summary>
        /// Only the codes "FLDR" and "CUSTENT" are renamed; any other string, such as "FILE", is
        /// returned as is.
        /// </summary>
        public static string ToVdsType(this string entityType)
        {
            switch (entityType)
            {
                case "FLDR":
                    return "Folder";
                case "CUSTENT":
                    return "CustomObject";
                default:
                    return entityType;
            }
        }

        /// <summary>
        /// All numeric names collapse to Double, so "Int32" and "Decimal" both give typeof(Double);
        /// spelling matters, e.g. "int32" matches nothing and gives String.
        /// </summary>
        public static Type ToType(this string datatype)
        {
            switch (datatype)
            {
                case "Bool":
                case "bool":
                case "Boolean":
                    return typeof(Boolean);
                case "Numeric":
                case "Int32":
                case "Int16":
                case "Int64":
                case "Double":
                case "float":
                case "Decimal":
                case "Single":
                    return typeof(Double);
                case "DateTime":
                    return typeof(DateTime);
                default:
                    return typeof(String);
            }
        }

        public static SelectionTypeId ToSelectionTypeId(this string selectionTypeId)
        {
            switch (selectionTypeId)
            {
                case "BOM":
                    return SelectionTypeId.Bom;
                case "ChangeOrder":
                    return SelectionTypeId.ChangeOrder;
                case "File":
                    return SelectionTypeId.File;
                case "FileVersion":
                    return SelectionTypeId.FileVersion;
                case "Folder":
                    return SelectionTypeId.Folder;
                case "Item":
                    return SelectionTypeId.Item;
                case "Other":
                    return SelectionTypeId.Other;
                default:
                    // A name not in the list becomes a new selection type built from the same
                    // text.
                    return new SelectionTypeId(selectionTypeId);
            }
        }

        public static CommandSiteLocation ToCommandSiteLocation(this string location)
        {
            switch (location)
            {
                case "StandardToolbar":
                    return CommandSiteLocation.StandardToolbar;
                case "AdvancedToolbar":
                    return CommandSiteLocation.AdvancedToolbar;
                case "BehaviorsToolbar":
                    return CommandSiteLocation.BehaviorsToolbar;
                case "ItemBomToolbar":
                    return CommandSiteLocation.ItemBomToolbar;
                case "FileMenu":
                    return CommandSiteLocation.FileMenu;
                case "EditMenu":
                    return CommandSiteLocation.EditMenu;
                case "ActionsMenu":
                    return CommandSiteLocation.ActionsMenu;
                case "ToolsMenu":
                    return CommandSiteLocation.ToolsMenu;
                case "HelpMenu":
                    return CommandSiteLocation.HelpMenu;
                case "FileContextMenu":
                    return CommandSiteLocation.FileContextMenu;
                case "FolderContextMenu":
                    return CommandSiteLocation.FolderContextMenu;
                case "ChangeOrderContextMenu":
                    return CommandSiteLocation.ChangeOrderContextMenu;
                case "ItemContextMenu":
                    return CommandSiteLocation.ItemContextMenu;
                default:
                    // An unknown name becomes a new location built from the given text with the
                    // ContextMenu location type.
                    return new CommandSiteLocation(location, CommandSiteLocationType.ContextMenu);
            }
        }
        
        public static PaintStyle ToPaintStyle(this string paintStyle)
        {
            switch (paintStyle)
            {
                case "Text":
                    return PaintStyle.Text;
                case "Glyph":
                    return PaintStyle.Glyph;
                case "TextAndGlyph":
                    return PaintStyle.TextAndGlyph;
                default:
                    // An unknown or null style gets TextAndGlyph, the same result as the explicit
                    // case.
                    return PaintStyle.TextAndGlyph;
            }
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Only a placeholder at the very start of the path triggers substitution, but Replace then
        /// swaps every occurrence of it. A null dirName throws at StartsWith, and strings without a
        /// known prefix come back unchanged.
        /// </summary>
        public static string SubstitutedPathName(this string dirName)
        {
            var directoryName = dirName;
            log.DebugFormat("dataStandard.ExtensionHelpers.SubstitutedPathName, dirName: {0}", dirName);
            if (dirName.StartsWith(@"%installdir%", StringComparison.InvariantCulture))
            {
                var assemblyFile = new FileInfo(Assembly.GetExecutingAssembly().CodeBase.Replace("file:///",""));
                directoryName = dirName.Replace("%installdir%", assemblyFile.DirectoryName);
            }
            else if (dirName.StartsWith(@"%CommonAppDataFolder%", StringComparison.InvariantCulture))
            {
                // CommonApplicationData "C:\ProgramData"
			
                var commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                // For example "%CommonAppDataFolder%\Vault" becomes the common application data
                // folder followed by "\Vault".
                directoryName = dirName.Replace("%CommonAppDataFolder%", commonAppData);
                log.DebugFormat("dataStandard.ExtensionHelpers.SubstitutedPathName, dirName (after): {0}", directoryName);
            }
            return directoryName;
        }

    }
}
