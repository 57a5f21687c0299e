/*
 * Checks the helpers that classify documents. They tell whether a document belongs to a design
 * function and which interest marks it, which extension it is treated as having, and whether the
 * settings' SupportedFileTypes (IPT,IAM,IDW here) accept it. They also tell whether it came from
 * an imported CAD file. Each test builds its documents in a fresh TestDocuments and asserts the
 * helpers' answers.
 */
using dataStandard.InvAddIn.InventorHelpers;
using Inventor;
using Xunit;

namespace dataStandard.InvAddIn.Tests
{
    public class DocumentRulesTests
    {
        [Fact]
        public void DocumentsOfDesignFunctionsAreToldByTheirInterestOrTheirDesignPropertySet()
        {
            using (var documents = new TestDocuments())
            {
                var member = documents.NewPart();
                // A functional-type interest marks the document, and GetDocInterest returns that
                // interest's name.
                member.DocumentInterests.Add("{A}", "FrameMemberDoc", DocumentInterestTypeEnum.kFunctionalDocumentInterest);
                var accelerated = documents.NewPart();
                // A property set alone, with no interest at all, also marks it, and the set's name
                // is what GetDocInterest returns.
                accelerated.FilePropertySets.Add("FDesign", "{B}");
                var plain = documents.NewPart();
                // The same interest name with the plain kInterest type does not count, so there is
                // no function and GetDocInterest gives null.
                plain.DocumentInterests.Add("{C}", "FrameMemberDoc", DocumentInterestTypeEnum.kInterest);

                Assert.True(member.IsFunctionalDoc());
                Assert.Equal("FrameMemberDoc", member.GetDocInterest());
                Assert.True(accelerated.IsFunctionalDoc());
                Assert.Equal("FDesign", accelerated.GetDocInterest());
                Assert.False(plain.IsFunctionalDoc());
                Assert.Null(plain.GetDocInterest());
            }
        }

        [Fact]
        public void ExtensionsDecideWhichDocumentsTheSettingsSupport()
        {
            using (var documents = new TestDocuments())
            {
                var nest = documents.Application.Documents.Add(DocumentTypeEnum.kAssemblyDocumentObject);
                // An assembly carrying the MAGNestRoot interest reports .inest instead of an
                // assembly extension.
                nest.DocumentInterests.Add("{N}", "MAGDocument.MAGNestRoot", DocumentInterestTypeEnum.kInterest);
                var drawing = documents.Application.Documents.Add(DocumentTypeEnum.kDrawingDocumentObject);
                var presentation = documents.Application.Documents.Add(DocumentTypeEnum.kPresentationDocumentObject);
                var part = documents.NewPart();

                Assert.Equal(".inest", nest.GetFileExtension());
                Assert.Equal(".idw", drawing.GetFileExtension());
                // An unsaved drawing counts as .idw and is supported. Once saved as .dwg, its
                // extension follows the file and it falls outside IPT,IAM,IDW.
                Assert.True(drawing.IsSupportedFiletype(InventorPropertyDefinitionInformation.Instance));
                drawing.SaveAs(System.IO.Path.Combine(documents.Workspace, "Sheet.dwg"), false);
                Assert.Equal(".dwg", drawing.GetFileExtension());
                Assert.False(drawing.IsSupportedFiletype(InventorPropertyDefinitionInformation.Instance));
                Assert.True(part.IsSupportedFiletype(InventorPropertyDefinitionInformation.Instance));
                // Presentations are not in the supported list.
                Assert.False(presentation.IsSupportedFiletype(InventorPropertyDefinitionInformation.Instance));
                Assert.False(part.IsImportedCADFile());
                // A file name beginning with ** is what marks the part as imported.
                part.FullFileName = "**imported.stp";
                Assert.True(part.IsImportedCADFile());
            }
        }
    }
}
