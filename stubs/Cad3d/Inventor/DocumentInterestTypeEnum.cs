// Stand-in for the 3D CAD program's API: DocumentInterestTypeEnum.
namespace Inventor
{
    public enum DocumentInterestTypeEnum
    {
        kInterest,
        kFunctionalDocumentInterest,
    }
}
