// Stand-in for the PDM desktop client's request layer: reads the property definitions of an entity class.
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.Request.Foundation.Requests
{
    public class GetPropertyDefinitions : IRequest
    {
        public GetPropertyDefinitions(Connection connection, string entityClassId)
        {
            EntityClassId = entityClassId;
        }

        public string EntityClassId { get; private set; }

        /// <summary>Leave out the server's own (system) definitions.</summary>
        public bool FilterByUserDefinedOnly { get; set; }

        public PropertyDefinitionDictionary Result { get; private set; }

        public void Run(Connection connection)
        {
            PropertyDefinitionDictionary result = new PropertyDefinitionDictionary();
            foreach (var propDef in connection.WebServiceManager.Store.PropDefsOf(EntityClassId))
            {
                if (propDef.IsAct && !(FilterByUserDefinedOnly && propDef.IsSys))
                {
                    result.Add(new PropertyDefinition(propDef));
                }
            }
            Result = result;
        }
    }
}
