// Stand-in for the PDM desktop client's property manager: one property provider per explorer object type.
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class PropertyManager
    {
        private readonly Dictionary<Type, PropertyProvider> m_providers = new Dictionary<Type, PropertyProvider>();

        public PropertyProvider GetProviderCache(Type explorerObjectType)
        {
            PropertyProvider provider;
            m_providers.TryGetValue(explorerObjectType, out provider);
            return provider;
        }

        public void ReloadAll()
        {
            foreach (PropertyProvider provider in m_providers.Values)
            {
                provider.ReloadDefinitions();
            }
        }

        public void RegisterProvider(Type explorerObjectType, PropertyProvider provider)
        {
            m_providers[explorerObjectType] = provider;
        }
    }
}
