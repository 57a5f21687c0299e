// Stand-in for the PDM desktop client's document explorer part: a file version as an explorer object.
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class FileVersionExplorerObject : IExplorerObject
    {
        public FileVersionExplorerObject(FileVersion fileVersion)
        {
            FileVersion = fileVersion;
        }

        public FileVersion FileVersion { get; private set; }

        public string Name
        {
            get { return FileVersion.Name; }
        }
    }
}
