// Stand-in for the PDM desktop client's document explorer part: the folder a document command works in.
using Connectivity.Request.Document;

namespace Connectivity.Explorer.Document.Objects
{
    public class DocFolder
    {
        public DocFolder(FolderRequestWrapper folder)
        {
            Folder = folder;
        }

        public FolderRequestWrapper Folder { get; private set; }
    }
}
