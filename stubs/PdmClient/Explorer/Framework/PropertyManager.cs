// Stand-in for the PDM desktop client's property manager: one property provider per explorer object type.
using System;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Item;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Request.Foundation.Requests;

namespace Connectivity.Explorer.Framework
{
    public class PropertyManager
    {
        private readonly Dictionary<Type, PropertyProvider> m_providers = new Dictionary<Type, PropertyProvider>();

        /// <summary>The providers of the client's own object types: the user-defined properties of their entity class.</summary>
        public PropertyManager()
        {
            RegisterProvider(typeof(ChangeOrderExplorerObject), new PropertyProvider("Change Order", () => UserDefinedDefinitions("CO"), ReadChangeOrderValue));
            RegisterProvider(typeof(ItemRevisionExplorerObject), new PropertyProvider("Item", () => UserDefinedDefinitions("ITEM"), ReadItemValue));
        }

        private static object ReadChangeOrderValue(IExplorerObject obj, PropertyDefinition definition)
        {
            ChangeOrderExplorerObject changeOrderObject = (ChangeOrderExplorerObject)obj;
            PropertyItem item = ChangeOrderMgr.Instance.GetPropertyItems(new List<long> { changeOrderObject.ChangeOrder.Id }, new List<long> { definition.Id }).FirstOrDefault();
            return item != null ? item.Value : null;
        }

        private static object ReadItemValue(IExplorerObject obj, PropertyDefinition definition)
        {
            long iterationId = ((ItemRevisionExplorerObject)obj).ItemRevision.IterationID;
            var value = ConnectionManager.Instance.Connection.WebServiceManager.Store.PropertiesOf(iterationId).FirstOrDefault(p => p.PropDefId == definition.Id);
            return value != null ? value.Val : null;
        }

        /// <summary>The active user-defined definitions of the entity class on the signed-in server; none when signed out.</summary>
        public static PropertyDefinitionDictionary UserDefinedDefinitions(string entityClassId)
        {
            var connection = ConnectionManager.Instance.Connection;
            if (connection == null)
            {
                return new PropertyDefinitionDictionary();
            }
            GetPropertyDefinitions request = new GetPropertyDefinitions(connection, entityClassId);
            request.FilterByUserDefinedOnly = true;
            request.Run(connection);
            return request.Result;
        }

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
