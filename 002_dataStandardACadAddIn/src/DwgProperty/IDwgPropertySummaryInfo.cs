/*
 * Declares access to a drawing's summary information: a custom property table, standard properties
 * each paired with an integer MappedVaultId, get and set calls, and conversion to
 * DatabaseSummaryInfo.
 */
using System.Collections;
using System.Collections.Generic;

using Autodesk.AutoCAD.DatabaseServices;

namespace dataStandard.ACadAddIn.DwgProperty
{
    public struct StandardProperties
    {
        public string Name;
        public int MappedVaultId;
    }

    public interface IDwgPropertySummaryInfo
    { 
        IDictionary CustomPropertyTable { get; }
        IEnumerable<StandardProperties> StandardProperties { get; }

        DatabaseSummaryInfo ToDatabaseSummaryInfo();
        void SetCustomProp(string propName, object value);
        void SetProperty(string propName, object value);
        object GetProperty(string propName);
    }
}
