/*
 * Models a user-defined drawing property. It passes the setter, value, type code, name, list
 * values and predicate through to AutoCadProperty with an id of -1, then fixes the property-set
 * identifier.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Reflection;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Localization;


namespace dataStandard.ACadAddIn.AutoCadProperties
{
    class CustomProperty : AutoCadProperty
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public CustomProperty(Action<string, object> setAction, object tempValue, TypeCode typeCode,
            string name, IEnumerable<string> listValues, Predicate<IProperty> pred, IUIlocalization uIlocalization)
            : base(-1, setAction, tempValue, name, listValues,pred, uIlocalization, typeCode)
        {
            // This runs after the base constructor, so it replaces any value the base set, and
            // every instance ends up with this one property-set identifier.
            _propSetId = "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        }
       
    }
}
