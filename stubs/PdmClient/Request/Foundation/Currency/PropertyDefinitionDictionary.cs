// Stand-in for the PDM desktop client's request layer: property definitions by system name; an unknown name gives null.
using System.Collections.Generic;

namespace Connectivity.Request.Foundation.Currency
{
    public class PropertyDefinitionDictionary
    {
        private readonly Dictionary<string, PropertyDefinition> m_definitions = new Dictionary<string, PropertyDefinition>();

        public PropertyDefinition this[string systemName]
        {
            get
            {
                PropertyDefinition definition;
                return systemName != null && m_definitions.TryGetValue(systemName, out definition) ? definition : null;
            }
        }

        public ICollection<PropertyDefinition> Values
        {
            get { return m_definitions.Values; }
        }

        public ICollection<string> Keys
        {
            get { return m_definitions.Keys; }
        }

        public int Count
        {
            get { return m_definitions.Count; }
        }

        public void Add(PropertyDefinition definition)
        {
            m_definitions[definition.SystemName] = definition;
        }

        public void Clear()
        {
            m_definitions.Clear();
        }
    }
}
