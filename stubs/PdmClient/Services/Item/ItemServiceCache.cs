// Stand-in for the PDM desktop client's item services: the cached item settings of the server.
using System;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    public class ItemServiceCache
    {
        [Flags]
        public enum ItemServiceCacheRefreshFlags
        {
            Values = 1
        }

        /// <summary>The item lifecycle restriction as last read from the server.</summary>
        public RestrictLifecycleChange RestrictLifecycleChange { get; private set; }

        public void Refresh(Connection connection, ItemServiceCacheRefreshFlags flags)
        {
            RestrictLifecycleChange = ItemServices.Instance.GetRestrictLifeCycleStateChangeToChangeOrder(connection);
        }
    }
}
