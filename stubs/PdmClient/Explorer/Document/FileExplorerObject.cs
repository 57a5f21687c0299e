// Stand-in for the PDM desktop client's document explorer part: a file as an explorer object.
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class FileExplorerObject : IExplorerObject
    {
        public FileExplorerObject(File file)
        {
            File = file;
        }

        public File File { get; private set; }

        public string Name
        {
            get { return File.Name; }
        }
    }
}
