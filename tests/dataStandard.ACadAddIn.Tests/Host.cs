using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;
using dataStandard.Interfaces.Interfaces;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dataStandard.ACadAddIn.Tests
{
    /// <summary>
    /// The stand-in 2D CAD program with the plug-in loaded once, on the settings shipped with it.
    /// </summary>
    internal static class Host
    {
        /// <summary>
        /// A GUID subfolder per run, so the document paths opened here never clash with those of an
        /// earlier run.
        /// </summary>
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "ACadAddIn.Tests", Guid.NewGuid().ToString("N"));

        static Host()
        {
            // Both the default culture for new threads and the current thread's culture are set,
            // so English applies to threads created later as well.
            CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
            var baseDirectory = Path.GetDirectoryName(typeof(Host).Assembly.Location);
            var settingsFile = Path.Combine(baseDirectory, "dataStandard.UI.dll.config");
            var settings = XDocument.Load(settingsFile);
            // The settings file is changed on disk before the plug-in is loaded below, so the
            // plug-in sees the shipped configuration folder.
            settings.Descendants("setting").Single(s => (string)s.Attribute("name") == "ViewsDirectory").Element("value").Value =
                Path.Combine(baseDirectory, "DataStandard", "CAD", "Configuration");
            settings.Save(settingsFile);
            Directory.CreateDirectory(Folder);
            ExtensionLoader.Load(Path.Combine(baseDirectory, "dataStandard.ACadAddIn.dll"));
        }

        internal static Document Open(string fileName, Database database)
        {
            // The path inside Folder gives the document a file name, unlike New, which creates an
            // unnamed one.
            return Application.DocumentManager.Open(Path.Combine(Folder, fileName), database);
        }

        internal static Document New()
        {
            return Application.DocumentManager.Add(new Database());
        }

        /// <summary>
        /// titleBlock is a list of tag and value pairs. For example, ("Sheet", "3", "Title", "A")
        /// gives two attributes, and an odd count fails on the last tag's missing value.
        /// </summary>
        internal static Database Drawing(string title, params string[] titleBlock)
        {
            var database = new Database();
            // The builder starts from the existing summary, so only the title changes.
            database.SummaryInfo = new DatabaseSummaryInfoBuilder(database.SummaryInfo) { Title = title }.ToDatabaseSummaryInfo();
            var reference = new BlockReference("TITLEBLOCK");
            for (var i = 0; i < titleBlock.Length; i += 2)
                reference.AttributeCollection.AppendAttribute(new AttributeReference { Tag = titleBlock[i], TextString = titleBlock[i + 1] });
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(database.BlockTableId, OpenMode.ForRead);
                ((BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForWrite)).AppendEntity(reference);
                transaction.Commit();
            }
            return database;
        }

        internal static string Custom(Document document, string name)
        {
            var table = new DatabaseSummaryInfoBuilder(document.Database.SummaryInfo).CustomPropertyTable;
            // Returns null when the name is absent, so tests can tell a missing property from an
            // empty one.
            return table.Contains(name) ? (string)table[name] : null;
        }

        internal static string Attribute(Document document, string tag)
        {
            using (var transaction = document.Database.TransactionManager.StartTransaction())
            {
                var blockTable = (BlockTable)transaction.GetObject(document.Database.BlockTableId, OpenMode.ForRead);
                var modelSpace = (BlockTableRecord)transaction.GetObject(blockTable[BlockTableRecord.ModelSpace], OpenMode.ForRead);
                // Searches the attributes of every block reference in model space. Single throws
                // if the tag is missing or appears more than once.
                return modelSpace.Cast<ObjectId>().Select(id => transaction.GetObject(id, OpenMode.ForRead)).OfType<BlockReference>()
                    .SelectMany(b => b.AttributeCollection.Cast<ObjectId>()).Select(id => (AttributeReference)transaction.GetObject(id, OpenMode.ForRead))
                    .Single(a => a.Tag == tag).TextString;
            }
        }
    }

    /// <summary>
    /// Stands for the WPF property dialog: the user's input is an action on the document's
    /// handler and properties, and the answer is OK or Cancel.
    /// </summary>
    internal class FakeDialog : IMyViewDialog
    {
        /// <summary>
        /// The scripted user edit, run on the one document passed to ShowMyView.
        /// </summary>
        private readonly Action<IDocumentInformation> _input;
        private readonly bool _ok;

        internal FakeDialog(Action<IDocumentInformation> input, bool ok = true)
        {
            _input = input;
            _ok = ok;
        }

        internal bool Shown { get; private set; }

        public object ViewModel => null;

        /// <summary>
        /// Records that it was shown and applies the edit. Single requires exactly one document,
        /// and the return value stands for the OK or Cancel answer.
        /// </summary>
        public bool ShowMyView(IList<IDocumentInformation> documentInfo, IVaultSecurityInfo securityInfo, object application, object document, Dictionary<string, string> uiStringsXml)
        {
            Shown = true;
            _input(documentInfo.Single());
            return _ok;
        }

        public string GetXamlFileName() => "MyView.xaml";

        /// <summary>
        /// Single throws unless exactly one property has this name.
        /// </summary>
        internal static void Set(IDocumentInformation info, string name, object value)
        {
            info.Properties.Properties.Single(p => p.Name == name).Value = value;
        }
    }
}
