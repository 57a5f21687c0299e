// Stand-in for the PDM desktop client's request layer: a request the executor runs on a connection.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Request.Foundation
{
    public interface IRequest
    {
        void Run(Connection connection);
    }
}
