// Stand-in for the 3D CAD program's API: DocumentTypeEnum.
namespace Inventor
{
    public enum DocumentTypeEnum
    {
        kUnknownDocumentObject,
        kPartDocumentObject,
        kAssemblyDocumentObject,
        kDrawingDocumentObject,
        kPresentationDocumentObject,
        kDesignElementDocumentObject,
        kForeignModelDocumentObject,
        kSATFileDocumentObject,
        kNoDocument,
    }
}
