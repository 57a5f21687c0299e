/*
 * Declares a store of CustEntDef entries. Reload takes IVaultServices, and Update takes a
 * CustEntDefinitionSet and returns a bool. GetEntityTypes lists all entries, or takes a definition
 * name in its overload.
 */
using Autodesk.Connectivity.WebServices;
using System.Collections.Generic;

namespace Common.Vault
{
    public interface ICustomEntityDefinitionDatabase
    {
        void Reload(IVaultServices vaultServices);
        bool Update(CustEntDefinitionSet customEntDefinitionSet);
        IEnumerable<CustEntDef> GetEntityTypes();
        IEnumerable<CustEntDef> GetEntityTypes(string entDefName);
    }
}
