// Stand-in for the PDM desktop client's change-order objects: a file version that belongs to a change order, directly or through one of its items.
using Connectivity.Services.Document;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class FileAssociateOfCO
    {
        public FileAssociateOfCO(FileVersion fileVersion, int versionNumber, object owner, bool pinned, bool hidden)
        {
            FileVer = fileVersion;
            VersionNumber = versionNumber;
            Owner = owner;
            IsPinned = pinned;
            IsHidden = hidden;
        }

        public FileVersion FileVer { get; private set; }

        public int VersionNumber { get; private set; }

        /// <summary>The item the file belongs to, or null.</summary>
        public object Owner { get; private set; }

        public bool IsPinned { get; private set; }

        public bool IsHidden { get; private set; }
    }
}
