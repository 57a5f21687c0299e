// Stand-in for the PDM client framework's folder entity.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities
{
    public class Folder
    {
        public Folder(Connection connection, Autodesk.Connectivity.WebServices.Folder folder)
        {
            Connection = connection;
            EntityMaster = folder;
        }

        public Connection Connection { get; }

        public Autodesk.Connectivity.WebServices.Folder EntityMaster { get; }

        public long Id => EntityMaster.Id;

        public string FullName => EntityMaster.FullName;

        public static explicit operator Autodesk.Connectivity.WebServices.Folder(Folder folder)
        {
            return folder?.EntityMaster;
        }
    }
}
