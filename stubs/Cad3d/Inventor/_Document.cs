// Stand-in for the 3D CAD program's API: the members every document has.
namespace Inventor
{
    public interface _Document
    {
        string FullFileName { get; set; }
        string DisplayName { get; }
        DocumentTypeEnum DocumentType { get; }
        int FileSaveCounter { get; }
        string ModelStateName { get; }
        PropertySets FilePropertySets { get; }
        DocumentInterests DocumentInterests { get; }
        DocumentsEnumerator ReferencedDocuments { get; }
        DocumentsEnumerator ReferencingDocuments { get; }
        DocumentDescriptorsEnumerator ReferencedDocumentDescriptors { get; }
        FileDescriptorsEnumerator ReferencedOLEFileDescriptors { get; }
        SelectSet SelectSet { get; }
        void Update();
        void Save();
        void SaveAs(string fileName, bool saveCopyAs);
        void Close(bool SkipSave = false);
    }
}
