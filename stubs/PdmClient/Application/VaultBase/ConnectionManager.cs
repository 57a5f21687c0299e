// Stand-in for the PDM desktop client's application base: the connection of the signed-in user.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Application.VaultBase
{
    public class ConnectionManager
    {
        private static readonly ConnectionManager s_instance = new ConnectionManager();

        public static ConnectionManager Instance
        {
            get { return s_instance; }
        }

        /// <summary>Set at sign-in, cleared at sign-out.</summary>
        public Connection Connection { get; set; }
    }
}
