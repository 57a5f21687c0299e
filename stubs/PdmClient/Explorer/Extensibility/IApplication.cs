// Stand-in for the PDM desktop client's application object handed to extensions.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public interface IApplication
    {
        Connection Connection { get; }
    }
}
