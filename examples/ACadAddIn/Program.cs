/*
 * Runs a console walk-through of the data standard plug-in inside the CAD program. It rewrites the
 * library's settings file to the shipped configuration folder and only then loads the plug-in,
 * builds and opens a drawing with a title block and a legacy dictionary, and prints its summary
 * properties. It then sends four commands through Run, each followed by a printed line, and ends
 * by terminating the loader.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using log4net.Config;

namespace ACadAddIn
{
    /// <summary>
    /// Does the 2D CAD program's part for the data standard plug-in: loads it, opens a drawing with
    /// a title block and runs its commands on the command line.
    /// </summary>
    internal static class Program
    {
        private static void Main()
        {
            // Only log4net warnings and errors reach the console, so the command output stays
            // readable.
            BasicConfigurator.Configure(new log4net.Appender.ConsoleAppender { Layout = new log4net.Layout.SimpleLayout(), Threshold = log4net.Core.Level.Warn });
            // Fixes the UI culture, so culture-dependent texts print in English whatever the
            // machine's settings.
            CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            PointSettingsAt(Path.Combine(baseDirectory, "DataStandard", "CAD", "Configuration"));

            ExtensionLoader.Load(Path.Combine(baseDirectory, "dataStandard.ACadAddIn.dll"));

            var folder = Path.Combine(Path.GetTempPath(), "ACadAddIn");
            Directory.CreateDirectory(folder);
            var document = Application.DocumentManager.Open(Path.Combine(folder, "Plan.dwg"), DrawingWithTitleBlock());
            Show("Opened " + document.Name + "; the title block and the legacy dictionary are copied into the properties:", document);

            // The message is a lambda, so File.Exists is checked only after QSAVE has been sent.
            Run(document, "QSAVE", () => "Saved with valid properties, no dialog needed: " + File.Exists(document.Name));
            Run(document, "DSEDIT", () => "Edit properties runs up to the property dialog, which is WPF and does not open here.");
            Run(document, "DSCOPY", () => "Copy drawing runs up to the property dialog.");
            // A fresh database has no data standard properties yet, so SAVE on it reaches the
            // property dialog.
            var newDrawing = Application.DocumentManager.Add(new Database());
            Run(newDrawing, "SAVE", () => "Saving the new drawing " + newDrawing.Name + " runs up to the property dialog.");

            // Called last, after every command has run.
            ExtensionLoader.Terminate();
        }

        /// <summary>
        /// Sets the configuration folder in the settings of the data standard library, as an
        /// installation does.
        /// </summary>
        private static void PointSettingsAt(string configurationDirectory)
        {
            var settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dataStandard.UI.dll.config");
            var settings = XDocument.Load(settingsFile);
            // Single throws unless exactly one setting is named ViewsDirectory.
            settings.Descendants("setting").Single(s => (string)s.Attribute("name") == "ViewsDirectory").Element("value").Value = configurationDirectory;
            settings.Save(settingsFile);
        }

        private static Database DrawingWithTitleBlock()
        {
            var database = new Database();
            var titleBlock = new BlockReference("TITLEBLOCK");
            // The attributes are added before the transaction; the reference joins model space
            // inside it.
            titleBlock.AttributeCollection.AppendAttribute(new AttributeReference { Tag = "Title", TextString = "Ground floor plan" });
            titleBlock.AttributeCollection.AppendAttribute(new AttributeReference { Tag = "Sheet", TextString = "2" });
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                ((BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(titleBlock);
                // Stored in the named objects dictionary under DataStandard, with an Xrecord
                // Project holding text type code 1 and value P-100.
                var legacy = new DBDictionary();
                legacy.SetAt("Project", new Xrecord { Data = new ResultBuffer(new TypedValue(1, "P-100")) });
                ((DBDictionary)transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForWrite)).SetAt("DataStandard", legacy);
                // Without Commit, disposing the transaction would roll back the title block and
                // the dictionary.
                transaction.Commit();
            }
            return database;
        }

        private static void Run(Document document, string command, Func<string> result)
        {
            // The trailing newline submits the command; the flags activate the document, skip
            // wrapping up an inactive document and echo the command.
            document.SendStringToExecute(command + "\n", true, false, true);
            // The result text is built only after the send returns.
            Console.WriteLine(result());
        }

        private static void Show(string title, Document document)
        {
            Console.WriteLine(title);
            var info = document.Database.SummaryInfo;
            Console.WriteLine("  Title = " + info.Title);
            // The custom property table is an IDictionary, so its entries come out as
            // DictionaryEntry pairs.
            var custom = new DatabaseSummaryInfoBuilder(info).CustomPropertyTable;
            foreach (DictionaryEntry entry in custom)
                Console.WriteLine("  " + entry.Key + " = " + entry.Value);
        }
    }
}
