// Stand-in for the PDM desktop client's document explorer part: a file version with whether it is pinned to that version.
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class FileVersionAndPin
    {
        public FileVersionAndPin(FileVersion fileVersion, bool pinned)
        {
            File = fileVersion;
            IsPinned = pinned;
        }

        public FileVersion File { get; private set; }

        public bool IsPinned { get; private set; }
    }
}
