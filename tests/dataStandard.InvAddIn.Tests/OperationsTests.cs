/*
 * Runs operations through OperationsRunner in a session from TestDocuments and checks their effect
 * on files and open documents. The first test checks that the DuplicateComponent chain leaves no
 * temporary copy on disk or open. The second checks that ReplaceOccurrences points an occurrence
 * at a copied file.
 */
using System;
using System.IO;
using System.Linq;
using dataStandard.InvAddIn.InventorButtons.Operations;
using dataStandard.InvAddIn.InventorButtons.Operations.PostOperations;
using dataStandard.InvAddIn.InventorButtons.Operations.PreOperations;
using Inventor;
using Xunit;

namespace dataStandard.InvAddIn.Tests
{
    public class OperationsTests
    {
        /// <summary>
        /// Each call activates the add-in server again and gives the operation an empty context
        /// map.
        /// </summary>
        private static MyViewEnvironment Environment(TestDocuments documents) => new MyViewEnvironment
        {
            AddInServer = AddInServerTests.Activate(documents),
            Application = documents.Application,
            Context = documents.Application.TransientObjects.CreateNameValueMap()
        };

        /// <summary>
        /// Occurrences are added by file name, so the part passed in must already be saved.
        /// </summary>
        private static AssemblyDocument AssemblyWith(TestDocuments documents, PartDocument part, int occurrences)
        {
            var assembly = (AssemblyDocument)documents.Application.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject);
            for (var i = 0; i < occurrences; i++)
                assembly.ComponentDefinition.Occurrences.Add(part.FullFileName);
            return assembly;
        }

        [Fact]
        public void TheCopyChainLeavesNoTemporaryCopyBehind()
        {
            using (var documents = new TestDocuments())
            {
                // A GUID in the name keeps the temporary copy's path unique to this run inside the
                // shared temp folder.
                var part = documents.SavedPart("Bracket-" + Guid.NewGuid() + ".ipt");
                // The temp folder, Copy_Of_ and the display name form the path checked below for
                // leftovers.
                var temporary = Path.Combine(Path.GetTempPath(), "Copy_Of_" + part.DisplayName);

                new OperationsRunner().Run(new DuplicateComponent(Environment(documents), part));

                Assert.False(System.IO.File.Exists(temporary));
                Assert.DoesNotContain(documents.Application.Documents, d => d.FullFileName == temporary);
                // The original file must still exist afterwards.
                Assert.True(System.IO.File.Exists(part.FullFileName));
            }
        }

        [Fact]
        public void TheSelectedComponentIsPointedAtTheCopy()
        {
            using (var documents = new TestDocuments())
            {
                var part = documents.SavedPart();
                var copy = documents.SavedPart("Bracket-2.ipt");
                var assembly = AssemblyWith(documents, part, 1);
                var occurrence = assembly.ComponentDefinition.Occurrences[1];

                // Original names the saved part's path, and Copy names the second saved part.
                new OperationsRunner().Run(new ReplaceOccurrences(Environment(documents),
                    new DuplicatedDoc { Original = Path.Combine(documents.Workspace, "Bracket.ipt"), Copy = copy.FullFileName }, occurrence, false));

                // Both the occurrence's stored path and its loaded definition must now be the
                // copy, as the same document object already open.
                Assert.Equal(copy.FullFileName, occurrence.ReferencedDocumentDescriptor.FullDocumentName);
                Assert.Same(copy, occurrence.Definition.Document);
            }
        }
    }
}
