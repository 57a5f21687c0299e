// Stand-in for the PDM desktop client's explorer framework: a provider made of several providers; the first that knows a property gives its value.
using System.Collections.Generic;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    public class MultiPropertyProvider : PropertyProvider
    {
        private readonly List<PropertyProvider> m_providers;
        private readonly PropertyDefinitionDictionary m_definitions = new PropertyDefinitionDictionary();

        public MultiPropertyProvider(string name, params PropertyProvider[] providers)
            : base(name, null)
        {
            m_providers = new List<PropertyProvider>(providers);
            ReloadDefinitions();
        }

        public IList<PropertyProvider> Providers
        {
            get { return m_providers; }
        }

        public override PropertyDefinitionDictionary Definitions
        {
            get { return m_definitions; }
        }

        public override void ReloadDefinitions()
        {
            if (m_providers == null)
            {
                return;
            }
            m_definitions.Clear();
            foreach (PropertyProvider provider in m_providers)
            {
                provider.ReloadDefinitions();
                foreach (PropertyDefinition definition in provider.Definitions.Values)
                {
                    m_definitions.Add(definition);
                }
            }
        }

        public override object GetValue(IExplorerObject obj, string systemName)
        {
            foreach (PropertyProvider provider in m_providers)
            {
                if (provider.Definitions[systemName] != null)
                {
                    return provider.GetValue(obj, systemName);
                }
            }
            return ReadMember(obj, systemName);
        }
    }
}
