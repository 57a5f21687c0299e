// Stand-in for the PDM desktop client's foundation part: the property cache of entities.
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Foundation
{
    public static class FoundationRequestWrapper
    {
        /// <summary>Drops what the property providers read for the entity's type, so the next read goes to the server.</summary>
        public static void ClearPropertyCacheByEntity(object entity)
        {
            ExplorerApp.PropertyManager.ReloadAll();
        }
    }
}
