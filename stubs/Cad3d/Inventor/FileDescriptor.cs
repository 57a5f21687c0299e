// Stand-in for the 3D CAD program's API: the file a reference points at.
namespace Inventor
{
    public class FileDescriptor
    {
        private readonly DocumentDescriptor _parent;

        internal FileDescriptor(DocumentDescriptor parent)
        {
            _parent = parent;
        }

        public string FullFileName => _parent.FullDocumentName;

        /// <summary>
        /// Points the reference at another file of the same kind.
        /// </summary>
        public void ReplaceReference(string fullFileName)
        {
            _parent.PointAt(fullFileName);
        }
    }
}
