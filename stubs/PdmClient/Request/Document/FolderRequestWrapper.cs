// Stand-in for the PDM desktop client's document requests: a folder as the request layer sees it.
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Request.Document
{
    public class FolderRequestWrapper
    {
        public FolderRequestWrapper(Folder folder)
        {
            Folder = folder;
        }

        public Folder Folder { get; private set; }
    }
}
