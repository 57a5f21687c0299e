// Stand-in for the PDM desktop client's application base: the local working folders of the vault folders.
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Application.VaultBase
{
    public class WorkingFolders
    {
        private readonly Dictionary<string, string> _mappings = new Dictionary<string, string>();

        /// <summary>
        /// Sets the local folder of a vault folder, e.g. "$" to the workspace.
        /// </summary>
        public void Map(string vaultPath, string localFolder) => _mappings[vaultPath] = localFolder;

        public Dictionary<string, string> GetCopyOfAllMappings(Connection connection) => new Dictionary<string, string>(_mappings);
    }
}
