// Stand-in for the PDM desktop client's register of explorer object types and their type definitions.
using System;
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerTypeManager
    {
        private readonly Dictionary<Type, object> m_types = new Dictionary<Type, object>();

        public object this[Type explorerObjectType]
        {
            get
            {
                object typeDef;
                m_types.TryGetValue(explorerObjectType, out typeDef);
                return typeDef;
            }
            set { m_types[explorerObjectType] = value; }
        }
    }
}
