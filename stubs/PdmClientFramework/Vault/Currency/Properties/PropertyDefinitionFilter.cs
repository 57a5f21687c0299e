// Stand-in for the PDM client framework's choice of property definitions to read.
using System;

namespace Autodesk.DataManagement.Client.Framework.Vault.Currency.Properties
{
    [Flags]
    public enum PropertyDefinitionFilter
    {
        IncludeSystem = 1,
        IncludeUserDefined = 2,
        IncludeLifecycles = 4
    }
}
