// Stand-in for the PDM desktop client's change-order services: helpers over the files of comments.
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Document;
using Connectivity.Services.Document;

namespace Connectivity.Services.ChangeOrder
{
    public static class GeneralUtils
    {
        /// <summary>The file versions by the full path of their folder, each pinned to its version.</summary>
        public static Dictionary<string, Dictionary<File, bool>> GetPinnedFilesByFileIds(List<long> fileVersionIds)
        {
            List<FileVersion> fileVersions = DocServices.Instance.GetFileVersionsByIDs(ConnectionManager.Instance.Connection, (fileVersionIds ?? new List<long>()).ToArray());
            return Utilities.TransformArrayListFVPtoHashFVP(fileVersions.ConvertAll(fileVersion => new FileVersionAndPin(fileVersion, true)));
        }
    }
}
