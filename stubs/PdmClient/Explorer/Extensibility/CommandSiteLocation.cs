// Stand-in for the PDM desktop client's places where extension commands appear.
namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public class CommandSiteLocation
    {
        public static readonly CommandSiteLocation StandardToolbar = new CommandSiteLocation("StandardToolbar", CommandSiteLocationType.Toolbar);
        public static readonly CommandSiteLocation AdvancedToolbar = new CommandSiteLocation("AdvancedToolbar", CommandSiteLocationType.Toolbar);
        public static readonly CommandSiteLocation BehaviorsToolbar = new CommandSiteLocation("BehaviorsToolbar", CommandSiteLocationType.Toolbar);
        public static readonly CommandSiteLocation ItemBomToolbar = new CommandSiteLocation("ItemBomToolbar", CommandSiteLocationType.Toolbar);
        public static readonly CommandSiteLocation FileMenu = new CommandSiteLocation("FileMenu", CommandSiteLocationType.Menu);
        public static readonly CommandSiteLocation EditMenu = new CommandSiteLocation("EditMenu", CommandSiteLocationType.Menu);
        public static readonly CommandSiteLocation ActionsMenu = new CommandSiteLocation("ActionsMenu", CommandSiteLocationType.Menu);
        public static readonly CommandSiteLocation ToolsMenu = new CommandSiteLocation("ToolsMenu", CommandSiteLocationType.Menu);
        public static readonly CommandSiteLocation HelpMenu = new CommandSiteLocation("HelpMenu", CommandSiteLocationType.Menu);
        public static readonly CommandSiteLocation FileContextMenu = new CommandSiteLocation("FileContextMenu", CommandSiteLocationType.ContextMenu);
        public static readonly CommandSiteLocation FolderContextMenu = new CommandSiteLocation("FolderContextMenu", CommandSiteLocationType.ContextMenu);
        public static readonly CommandSiteLocation ChangeOrderContextMenu = new CommandSiteLocation("ChangeOrderContextMenu", CommandSiteLocationType.ContextMenu);
        public static readonly CommandSiteLocation ItemContextMenu = new CommandSiteLocation("ItemContextMenu", CommandSiteLocationType.ContextMenu);

        public CommandSiteLocation(string id, CommandSiteLocationType locationType)
        {
            Id = id;
            LocationType = locationType;
        }

        public string Id { get; }

        public CommandSiteLocationType LocationType { get; }
    }
}
