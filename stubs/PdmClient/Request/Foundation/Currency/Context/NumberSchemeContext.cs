// Stand-in for the PDM desktop client's request layer: the numbering schemes of the server one dialog offers.
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Foundation.ExtensionMethods;
using Connectivity.Request.Foundation.Numbering;
using PdmServer.Store;

namespace Connectivity.Request.Foundation.Currency.Context
{
    public class NumberSchemeContext
    {
        private readonly PdmStore m_store;

        public NumberSchemeContext(PdmStore store)
        {
            m_store = store;
        }

        /// <summary>The active schemes of the category's entity class.</summary>
        public List<INumberingScheme> GetSchemes(SchemeCategory category)
        {
            List<INumberingScheme> schemes = new List<INumberingScheme>();
            foreach (NumSchm scheme in m_store.NumSchms)
            {
                string entityClass;
                m_store.NumSchmEntityClasses.TryGetValue(scheme.SchmID, out entityClass);
                INumberingScheme numberingScheme = new NumberingScheme(scheme, CategoryOf(entityClass));
                if (scheme.IsAct && numberingScheme.IsOfCategory(category))
                {
                    schemes.Add(numberingScheme);
                }
            }
            return schemes;
        }

        private static SchemeCategory CategoryOf(string entityClass)
        {
            switch (entityClass)
            {
                case "CO":
                    return SchemeCategory.ICT;
                case "ITEM":
                    return SchemeCategory.Item;
                default:
                    return SchemeCategory.File;
            }
        }
    }
}
