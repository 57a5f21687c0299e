// Stand-in for the PDM desktop client's document services: file calls on the connection's server.
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Document
{
    public class DocServices
    {
        private static readonly DocServices s_instance = new DocServices();

        public static DocServices Instance
        {
            get { return s_instance; }
        }

        public List<FileVersion> GetFileVersionsByIDs(Connection connection, long[] versionIds)
        {
            var store = connection.WebServiceManager.Store;
            return versionIds.Select(id => new FileVersion(store, store.GetFile(id))).ToList();
        }

        /// <summary>The files of the given versions, each at its latest version.</summary>
        public IEnumerable<File> GetLatestFilesByIds(Connection connection, long[] versionIds)
        {
            var store = connection.WebServiceManager.Store;
            return versionIds.Select(id => new File(store, store.GetLatestFile(store.GetFile(id).MasterId))).ToList();
        }

        public IEnumerable<File> GetLatestFilesByMasterIds(Connection connection, long[] masterIds)
        {
            var store = connection.WebServiceManager.Store;
            return masterIds.Select(id => new File(store, store.GetLatestFile(id))).ToList();
        }

        public File GetFileByVersionId(Connection connection, long versionId)
        {
            var store = connection.WebServiceManager.Store;
            return new File(store, store.GetFile(versionId));
        }
    }
}
