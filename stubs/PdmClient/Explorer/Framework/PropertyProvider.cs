// Stand-in for the PDM desktop client's explorer framework: the property definitions and values of one explorer object type.
using System;
using System.Reflection;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Explorer.Framework
{
    public class PropertyProvider
    {
        private readonly Func<PropertyDefinitionDictionary> m_loadDefinitions;
        private readonly Func<IExplorerObject, PropertyDefinition, object> m_readValue;
        private readonly PropertyDefinitionDictionary m_definitions = new PropertyDefinitionDictionary();

        /// <summary>A provider whose definitions the given loader reads, at first and on each reload.</summary>
        public PropertyProvider(string name, Func<PropertyDefinitionDictionary> loadDefinitions)
            : this(name, loadDefinitions, null)
        {
        }

        /// <summary>A provider that reads the values of its definitions with the given reader.</summary>
        public PropertyProvider(string name, Func<PropertyDefinitionDictionary> loadDefinitions, Func<IExplorerObject, PropertyDefinition, object> readValue)
        {
            Name = name;
            m_loadDefinitions = loadDefinitions;
            m_readValue = readValue;
            ReloadDefinitions();
        }

        public string Name { get; private set; }

        public virtual PropertyDefinitionDictionary Definitions
        {
            get { return m_definitions; }
        }

        public virtual void ReloadDefinitions()
        {
            m_definitions.Clear();
            if (m_loadDefinitions != null)
            {
                foreach (PropertyDefinition definition in m_loadDefinitions().Values)
                {
                    m_definitions.Add(definition);
                }
            }
        }

        /// <summary>The value of the property with the given system name: through the reader for a definition of the provider, else the object's member of that name.</summary>
        public virtual object GetValue(IExplorerObject obj, string systemName)
        {
            PropertyDefinition definition = Definitions[systemName];
            if (definition != null && m_readValue != null)
            {
                return m_readValue(obj, definition);
            }
            return ReadMember(obj, systemName);
        }

        public static object ReadMember(object obj, string name)
        {
            if (obj == null || string.IsNullOrEmpty(name))
            {
                return null;
            }
            PropertyInfo property = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            return property != null && property.GetIndexParameters().Length == 0 ? property.GetValue(obj, null) : null;
        }
    }
}
