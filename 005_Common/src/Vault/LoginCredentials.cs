/*
 * Exposes a framework Connection's server and vault names through ILoginCredentials, reading them
 * from the connection on each access.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Common.Vault
{
    public class LoginCredentials : ILoginCredentials
    {
        private readonly Connection _connection;

        public LoginCredentials(Connection connection)
        {
            _connection = connection;
        }

        public string Server => _connection.Server;

        public string Vault => _connection.Vault;
    }
}
