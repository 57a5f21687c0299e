// Stand-in for the PDM desktop client's application base: the application base with sign-in and sign-out.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Application.VaultBase
{
    public class VaultExplorerAppBase
    {
        private Connection _connection;

        /// <summary>
        /// The application base of this process; the PDM add-ins of the CAD programs run on it too.
        /// </summary>
        public static VaultExplorerAppBase Instance { get; } = new VaultExplorerAppBase();

        public WorkingFolders CurrentWorkingFolder { get; } = new WorkingFolders();

        /// <summary>
        /// The signed-in connection, or null.
        /// </summary>
        public Connection GetVdfConnection() => _connection;

        public void SignIn(Connection connection) => _connection = connection;

        public void SignOut() => _connection = null;
    }
}
