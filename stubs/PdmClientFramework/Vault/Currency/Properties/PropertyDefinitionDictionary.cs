// Stand-in for the PDM client framework's property definitions by id.
using System.Collections.Generic;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    public class PropertyDefinitionDictionary : Dictionary<long, PropertyDefinition>
    {
    }
}
