// Stand-in for the PDM desktop client's document services: folder calls on the connection's server.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Document
{
    public class FolderServices
    {
        private static readonly FolderServices s_instance = new FolderServices();

        public static FolderServices Instance
        {
            get { return s_instance; }
        }

        public Folder GetFolder(Connection connection, long folderId)
        {
            return new Folder(connection.WebServiceManager.Store.GetFolder(folderId));
        }
    }
}
