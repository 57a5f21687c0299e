// Stand-in for the PDM desktop client's document explorer part: file-list helpers.
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public static class Utilities
    {
        /// <summary>The files by the full path of their folder, each with whether it is pinned to its version.</summary>
        public static Dictionary<string, Dictionary<File, bool>> TransformArrayListFVPtoHashFVP(List<FileVersionAndPin> fileVersionsAndPins)
        {
            var connection = ConnectionManager.Instance.Connection;
            Dictionary<string, Dictionary<File, bool>> byFolder = new Dictionary<string, Dictionary<File, bool>>();
            foreach (FileVersionAndPin fileVersionAndPin in fileVersionsAndPins)
            {
                string folder = FolderServices.Instance.GetFolder(connection, fileVersionAndPin.File.FolderId).FullName;
                Dictionary<File, bool> files;
                if (!byFolder.TryGetValue(folder, out files))
                {
                    files = new Dictionary<File, bool>();
                    byFolder[folder] = files;
                }
                files[DocServices.Instance.GetFileByVersionId(connection, fileVersionAndPin.File.VersionId)] = fileVersionAndPin.IsPinned;
            }
            return byFolder;
        }
    }
}
