using System.Collections;
using System.Collections.Generic;
using System.Linq;

using Autodesk.AutoCAD.DatabaseServices;

namespace dataStandard.ACadAddIn.DwgProperty
{
    /// <summary>
    /// Drawing summary properties over a builder. A standard property is reached by its name, any
    /// other name is a custom property.
    /// </summary>
    public class DwgPropertySummaryInfo : IDwgPropertySummaryInfo
    {
        /// <summary>
        /// The standard names with their ids in the summary information property set, which is
        /// how the vault maps them.
        /// </summary>
        private static readonly StandardProperties[] Standard =
        {
            new StandardProperties { Name = "Title", MappedVaultId = 2 },
            new StandardProperties { Name = "Subject", MappedVaultId = 3 },
            new StandardProperties { Name = "Author", MappedVaultId = 4 },
            new StandardProperties { Name = "Keywords", MappedVaultId = 5 },
            new StandardProperties { Name = "Comments", MappedVaultId = 6 },
            new StandardProperties { Name = "LastSavedBy", MappedVaultId = 8 },
            new StandardProperties { Name = "RevisionNumber", MappedVaultId = 9 }
        };

        private readonly DatabaseSummaryInfoBuilder _builder;

        public DwgPropertySummaryInfo(DatabaseSummaryInfoBuilder builder)
        {
            _builder = builder;
        }

        public IDictionary CustomPropertyTable
        {
            get { return _builder.CustomPropertyTable; }
        }

        public IEnumerable<StandardProperties> StandardProperties
        {
            get { return Standard; }
        }

        public DatabaseSummaryInfo ToDatabaseSummaryInfo()
        {
            return _builder.ToDatabaseSummaryInfo();
        }

        public void SetCustomProp(string propName, object value)
        {
            _builder.CustomPropertyTable[propName] = value?.ToString() ?? string.Empty;
        }

        public void SetProperty(string propName, object value)
        {
            if (IsStandard(propName))
                typeof(DatabaseSummaryInfoBuilder).GetProperty(propName).SetValue(_builder, value?.ToString() ?? string.Empty);
            else
                SetCustomProp(propName, value);
        }

        /// <summary>
        /// Null for a custom property the drawing does not have.
        /// </summary>
        public object GetProperty(string propName)
        {
            if (IsStandard(propName))
                return typeof(DatabaseSummaryInfoBuilder).GetProperty(propName).GetValue(_builder);
            return _builder.CustomPropertyTable.Contains(propName) ? _builder.CustomPropertyTable[propName] : null;
        }

        private static bool IsStandard(string propName)
        {
            return Standard.Any(s => s.Name == propName);
        }
    }
}
