// Stand-in for the PDM client framework's connection: the signed-in session on a server's store.
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Services;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections
{
    public class Connection
    {
        public Connection(WebServiceManager webServiceManager, string vault, long userId, string userName)
        {
            WebServiceManager = webServiceManager;
            Vault = vault;
            UserID = userId;
            UserName = userName;
            FileManager = new FileManager(this);
            PropertyManager = new PropertyManager(webServiceManager.Store);
        }

        /// <summary>
        /// Signs in to the named server's store.
        /// </summary>
        public Connection(string server, string vault, long userId, string userName)
            : this(new WebServiceManager(new UserIdTicketCredentials(new ServerIdentities { DataServer = server, FileServer = server }, vault, userId, "")),
                   vault, userId, userName)
        {
        }

        public WebServiceManager WebServiceManager { get; }

        public string Server => WebServiceManager.Credentials.ServerIdentities.DataServer;

        public string Vault { get; }

        public long UserID { get; }

        public string UserName { get; }

        public string Ticket => WebServiceManager.Credentials.Ticket;

        /// <summary>
        /// Sessions here sign in with a user name, never through Windows or anonymously.
        /// </summary>
        public bool IsWindowsAuthenticatedConnection => false;

        public bool IsAnonymousConnection => false;

        public FileManager FileManager { get; }

        public PropertyManager PropertyManager { get; }

        /// <summary>True until the user signs out of this connection.</summary>
        public bool IsConnected { get; set; } = true;
    }
}
