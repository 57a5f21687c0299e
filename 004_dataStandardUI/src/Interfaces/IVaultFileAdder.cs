using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// Adds or checks in one local file and sets its properties afterwards.
    /// </summary>
    public interface IVaultFileAdder
    {
        FileIteration TryAddFile();
        void TryUpdateFileProperties(FileIteration fileIteration, Dictionary<PropDef, object> propertiesIdValues);
    }
}
