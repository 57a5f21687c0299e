/*
 * Declares a single operation: adding server property mappings from category configurations to a
 * property collection for a named provider.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace dataStandard.Interfaces.Interfaces
{
    public interface IVaultMappedPropertyService
    {
        void AddVaultMappings(IEnumerable<CatCfg> catCfgs, IPropertyCollection properties, string providerName);
    }
}
