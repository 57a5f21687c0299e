// Stand-in for the PDM desktop client's application base: the running client, its sign-in and sign-out, and the workgroup it works in.
using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Application.VaultBase
{
    public class ApplicationClass
    {
        private readonly LocalWorkgroup m_localWorkgroup = new LocalWorkgroup();

        public event EventHandler AppSignin;

        public event EventHandler AppSignout;

        public LocalWorkgroup LocalWorkgroup
        {
            get { return m_localWorkgroup; }
        }

        /// <summary>The local folders of the vault folders, e.g. "$" to the workspace.</summary>
        public WorkingFolders CurrentWorkingFolder { get; } = new WorkingFolders();

        /// <summary>The signed-in connection, or null; the PDM add-ins of the CAD programs reach it here.</summary>
        public Connection GetVdfConnection()
        {
            return ConnectionManager.Instance.Connection;
        }

        /// <summary>Makes the connection the signed-in one and tells the listeners.</summary>
        public void SignIn(Connection connection)
        {
            ConnectionManager.Instance.Connection = connection;
            EventHandler handler = AppSignin;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>Tells the listeners, then closes the signed-in connection.</summary>
        public void SignOut()
        {
            EventHandler handler = AppSignout;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            Connection connection = ConnectionManager.Instance.Connection;
            if (connection != null)
            {
                connection.IsConnected = false;
            }
            ConnectionManager.Instance.Connection = null;
        }
    }
}
