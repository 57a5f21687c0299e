// Stand-in for the PDM desktop client's loader of the helper object of an application.
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.Explorer.ExtensibilityTools
{
    public static class ExplorerLoader
    {
        public static IExplorerUtil GetExplorerUtil(IApplication application)
        {
            return new ExplorerUtil(application);
        }

        /// <summary>
        /// The helper object for a program that holds a connection but no desktop client.
        /// </summary>
        public static IExplorerUtil GetExplorerUtil(Connection connection)
        {
            return new ExplorerUtil(connection);
        }
    }
}
