// Stand-in for the PDM client framework's property manager of a connection: property definitions of the server.
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties;
using PdmServer.Store;

namespace Autodesk.DataManagement.Client.Framework.Vault.Services
{
    public class PropertyManager
    {
        private readonly PdmStore m_store;

        public PropertyManager(PdmStore store)
        {
            m_store = store;
        }

        /// <summary>The active definitions of an entity class, system ones only when the filter asks for them.</summary>
        public PropertyDefinitionDictionary GetPropertyDefinitions(string entityClassId, object entity, PropertyDefinitionFilter filter)
        {
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();
            foreach (var def in m_store.PropDefsOf(entityClassId).Where(d => d.IsAct))
            {
                bool wanted = def.IsSys ? (filter & PropertyDefinitionFilter.IncludeSystem) != 0
                                        : (filter & PropertyDefinitionFilter.IncludeUserDefined) != 0;
                if (wanted)
                {
                    definitions[def.Id] = new PropertyDefinition { Id = def.Id, SystemName = def.SysName, DisplayName = def.DispName, EntityClassId = entityClassId };
                }
            }
            return definitions;
        }
    }
}
