/*
 * Checks how InventorPathAndFileNameHandler derives the name, folder, extension and Vault paths of
 * Inventor documents made by TestDocuments. Handler and InventorProperties refer to each other:
 * the properties need the handler when they are built, and the handler gets them through
 * PropertyCollection afterwards. The cases cover a new part, a path definition rewritten to
 * {VaultRoot}, edit mode, an empty property inside the name, an export format and a component
 * inside a saved assembly.
 */
using Inventor;
using Xunit;
using IOPath = System.IO.Path;

namespace dataStandard.InvAddIn.Tests
{
    public class PathAndFileNameTests
    {
        /// <summary>
        /// Builds the handler and its properties with the same editMode, leaving the other two
        /// flags false.
        /// </summary>
        private static InventorPathAndFileNameHandler Handler(TestDocuments documents, _Document document, string initial, bool editMode)
        {
            var handler = new InventorPathAndFileNameHandler(documents.Application, document, InventorPropertyDefinitionInformation.Instance,
                initial, editMode, false, false);
            var properties = new InventorProperties(document, InventorPropertyDefinitionInformation.Instance, handler, PropertiesTests.Texts, editMode, false);
            // The handler has no properties until this assignment, so every name check must come
            // after it.
            handler.PropertyCollection = properties;
            return handler;
        }

        [Fact]
        public void ANewDocumentIsNamedAndPlacedByTheDefinitionsFromItsProperties()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.NewPart();
                var handler = Handler(documents, part, IOPath.Combine(documents.Workspace, "Part1.ipt"), false);

                // The new part's properties yield "BR-1-Bracket". The folder comes from the Parts
                // definition, and EXT is upper case with its dot.
                Assert.Equal("BR-1-Bracket.ipt", handler.FileName);
                Assert.Equal(IOPath.Combine(documents.Workspace, "Parts"), handler.Path);
                Assert.Equal(IOPath.Combine(documents.Workspace, "Parts", "BR-1-Bracket.ipt"), handler.FullFileName);
                Assert.Equal("BR-1-Bracket", handler.FileNameNoExtension);
                Assert.Equal(".IPT", handler.EXT);
                Assert.Equal("/Designs", handler.WorkSpacePath);
                Assert.Equal("$", handler.VaultVirtualPath);
            }
            // Replacing the folder template with {VaultRoot}/Library places the part under the
            // root's Library folder, even with an empty initial name.
            using (var documents = new TestDocuments(TestDocuments.Settings.Replace("{Workspace}/{Prop[Folder].Value}", "{VaultRoot}/Library")))
            {
                Assert.Equal(IOPath.Combine(documents.Root, "Library"), Handler(documents, documents.NewPart(), "", false).Path);
            }
        }

        [Fact]
        public void AnEditedDocumentKeepsItsNameAndAnEmptyPropertyEndsTheName()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.SavedPart();
                var edit = Handler(documents, part, part.FullFileName, true);
                edit.FileName = "Other.ipt";
                // In edit mode a new FileName leaves FullFileName at the saved file's path.
                Assert.Equal(part.FullFileName, edit.FullFileName);

                var handler = Handler(documents, documents.NewPart(title: ""), "", false);
                // With an empty title the name stops after the separator in front of it:
                // "BR-1-.ipt" instead of "BR-1-Bracket.ipt".
                Assert.Equal("BR-1-.ipt", handler.FileName);
            }
        }

        [Fact]
        public void AnExportTakesTheChosenFormatsExtensionAndAComponentItsAssemblysFolder()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.SavedPart();
                // The last flag is true here; the test name calls this case an export.
                var handler = new InventorPathAndFileNameHandler(documents.Application, part, InventorPropertyDefinitionInformation.Instance,
                    part.FullFileName, false, false, true);
                var properties = new InventorProperties(part, InventorPropertyDefinitionInformation.Instance, handler, PropertiesTests.Texts, false, false);
                var format = new MyViewSytemProperty("VDS_Format", ".stp;*.step", new[] { ".stp;*.step", ".jt" }, null, null);
                properties.Add(format);
                handler.PropertyCollection = properties;
                // EXT takes the part of the format value before ';' in upper case, so
                // ".stp;*.step" gives ".STP".
                Assert.Equal(".STP", handler.EXT);
                format.Value = ".jt";
                // Changing the format property updates EXT without reassigning PropertyCollection.
                Assert.Equal(".JT", handler.EXT);

                var assembly = (AssemblyDocument)documents.Application.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject);
                assembly.ComponentDefinition.Occurrences.Add(part.FullFileName);
                assembly.SaveAs(IOPath.Combine(documents.Workspace, "Frames", "Frame.iam"), false);
                var component = Handler(documents, part, part.FullFileName, true);
                // Once the part sits in an assembly saved under Workspace/Frames, the edit-mode
                // handler suggests that assembly's Vault folder.
                Assert.Equal("/Designs/Frames", component.SuggestedVaultPath);
            }
        }
    }
}
