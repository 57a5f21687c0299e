// Stand-in for the PDM desktop client's document data model: check-in of files on the signed-in server.
using System;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document.DataMgr
{
    public class DocumentDataMgr
    {
        private static readonly DocumentDataMgr s_instance = new DocumentDataMgr();

        public static DocumentDataMgr Instance
        {
            get { return s_instance; }
        }

        /// <summary>Checks the file in as a new version with the contents of its last version.</summary>
        public FileVersion CheckIn(FileVersion fileVersion, string comment)
        {
            var connection = ConnectionManager.Instance.Connection;
            var store = connection.WebServiceManager.Store;
            var last = store.GetLatestFile(fileVersion.MasterId);
            var checkedIn = store.CheckIn(fileVersion.MasterId, connection.UserID, comment, false, DateTime.Now, null, null, last.FileClass, last.Hidden, null);
            return new FileVersion(store, checkedIn);
        }
    }
}
