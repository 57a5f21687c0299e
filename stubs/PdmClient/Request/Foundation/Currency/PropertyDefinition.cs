// Stand-in for the PDM desktop client's request layer: a property definition with its type, default and list of values.
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Request.Foundation.Currency
{
    public class PropertyDefinition
    {
        public class EnumeratedValue
        {
            public EnumeratedValue(object value, string display)
            {
                Value = value;
                Display = display;
            }

            public object Value { get; private set; }

            public string Display { get; private set; }
        }

        public PropertyDefinition()
        {
            ValueList = new List<EnumeratedValue>();
        }

        /// <summary>The definition as the server holds it.</summary>
        public PropertyDefinition(PropDef propDef) : this()
        {
            Id = propDef.Id;
            SystemName = propDef.SysName;
            DisplayName = propDef.DispName;
            DataType = propDef.Typ;
            DefaultValue = propDef.DfltVal;
            IsInternal = propDef.IsSys;
        }

        public long Id { get; set; }

        public string SystemName { get; set; }

        public string DisplayName { get; set; }

        public DataType DataType { get; set; }

        public object DefaultValue { get; set; }

        public bool IsInternal { get; set; }

        public List<EnumeratedValue> ValueList { get; private set; }
    }
}
