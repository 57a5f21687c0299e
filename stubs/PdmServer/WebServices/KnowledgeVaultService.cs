// Stand-in for the PDM server's service of server options over the store.
namespace Autodesk.Connectivity.WebServices
{
    public class KnowledgeVaultService : WebServiceBase
    {
        /// <summary>
        /// Null for an option that was never set.
        /// </summary>
        public string GetVaultOption(string name)
        {
            return Store.VaultOptions.TryGetValue(name, out var value) ? value : null;
        }
    }
}
