/*
 * Sets up an isolated session for each test. It creates a new Application with its active project
 * placed in a new temp folder. It also replaces the add-in's settings with the given XML and
 * writes that XML to a file. Tests add parts through NewPart and SavedPart and may sign in to a
 * new PDM server. Dispose clears the settings, signs out and deletes the folder.
 */
using System;
using System.IO;
using System.Xml;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Inventor;
using PdmServer.Store;
using Xunit;

// The add-in's settings are one instance per process, which each test sets.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dataStandard.InvAddIn.Tests
{
    /// <summary>
    /// The stand-in program with a project whose workspace is a fresh temporary folder, and the
    /// add-in's settings read from the given text.
    /// </summary>
    internal class TestDocuments : IDisposable
    {
        /// <summary>
        /// These rules produce the Workspace/Parts/BR-1-Bracket.ipt name the caller tests expect
        /// for a part with the default title and part number.
        /// </summary>
        public const string Settings = @"<Configuration>
  <PathDefinition>{Workspace}/{Prop[Folder].Value}</PathDefinition>
  <FileNameDefinition>{Prop[Part Number].Value}-{Prop[Title].Value}</FileNameDefinition>
  <SupportedFileTypes>IPT,IAM,IDW</SupportedFileTypes>
  <PropertyDefinitions>
    <PropertyDefinition PropertyName=""Title"" RequiresValue=""True"" />
    <PropertyDefinition PropertyName=""Part Number"" InitialCopyValue=""COPY-{Prop[Title].Value}"" />
    <PropertyDefinition PropertyName=""Folder"" InitialValue=""Parts"" />
    <PropertyDefinition PropertyName=""Weight"" DataType=""Double"" InitialValue=""1.5"" RequiresValue=""false"" Minimum=""0"" Maximum=""10"" />
  </PropertyDefinitions>
</Configuration>";

        public TestDocuments(string settings = Settings)
        {
            // A GUID-named folder under the temp path keeps each test's files apart.
            Root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "inv-" + Guid.NewGuid());
            Application = new Application();
            var project = Application.DesignProjectManager.ActiveDesignProject;
            // The project file and workspace live under Root, so Workspace reads back
            // Root/Designs. The vault virtual path is $, matching the $/Designs paths the tests
            // use.
            project.FullFileName = System.IO.Path.Combine(Root, "Designs.ipj");
            project.WorkspacePath = System.IO.Path.Combine(Root, "Designs");
            project.VaultVirtualPath = "$";
            var document = new XmlDocument();
            document.LoadXml(settings);
            // The settings are replaced before any document is made, and Dispose sets them back to
            // null.
            InventorPropertyDefinitionInformation.SetInstanceForUnitTest = new InventorPropertyDefinitionInformation(document);
            // Root must exist before the settings file can be saved into it.
            Directory.CreateDirectory(Root);
            SettingsFile = System.IO.Path.Combine(Root, "Inventor.cfg");
            document.Save(SettingsFile);
        }

        /// <summary>
        /// The settings written to a file, which the dialog of the tests names as its layout.
        /// </summary>
        public string SettingsFile { get; }

        /// <summary>
        /// Signs in to a new stand-in PDM server with a category for files, as the PDM add-in does.
        /// </summary>
        public Connection SignIn()
        {
            // Each sign-in uses a server with a new name, so its categories, properties and
            // folders start empty before the lines below add them.
            var connection = new Connection("server-" + Guid.NewGuid(), "Vault", 7, "tester");
            var store = connection.WebServiceManager.Store;
            store.AddPropertyDefinition("ClientFileName", "File Name", DataType.String, null, "FILE");
            store.AddCategory("Engineering", "FILE");
            connection.WebServiceManager.DocumentService.AddFolder("Designs", store.Root.Id, false);
            // Dispose signs out again, so a later test must sign in itself.
            VaultExplorerAppBase.Instance.SignIn(connection);
            return connection;
        }

        public string Root { get; }

        public Application Application { get; }

        /// <summary>
        /// Read from the active project each time rather than stored.
        /// </summary>
        public string Workspace => Application.DesignProjectManager.ActiveDesignProject.WorkspacePath;

        /// <summary>
        /// A new, unsaved part gets the Title and Part Number that the name rules and assertions
        /// rely on.
        /// </summary>
        public PartDocument NewPart(string title = "Bracket", string partNumber = "BR-1")
        {
            var part = (PartDocument)Application.Documents.Add(DocumentTypeEnum.kPartDocumentObject);
            part.FilePropertySets["Summary Information"]["Title"].Value = title;
            part.FilePropertySets["Design Tracking Properties"]["Part Number"].Value = partNumber;
            return part;
        }

        public PartDocument SavedPart(string name = "Bracket.ipt")
        {
            var part = NewPart();
            // SaveAs with false saves the document itself under the new name, so part.FullFileName
            // points at Workspace/name afterwards.
            part.SaveAs(System.IO.Path.Combine(Workspace, name), false);
            return part;
        }

        public void Dispose()
        {
            // The settings are cleared first, then the session is signed out, then Root is deleted
            // with all its contents if it exists.
            InventorPropertyDefinitionInformation.SetInstanceForUnitTest = null;
            VaultExplorerAppBase.Instance.SignOut();
            if (Directory.Exists(Root)) Directory.Delete(Root, true);
        }
    }
}
