/*
 * Holds one property's configuration: its type, initial values for new and copied documents,
 * required rule, list values, range and regular expression. Validate applies the required rule,
 * then the range, then the pattern, and fails at the first rule broken; both initial-value
 * properties go through InitialValueForProperty, which converts to the configured TypeCode or
 * falls back to a per-type default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using dataStandard.Interfaces.Interfaces;
using System.Text.RegularExpressions;
using log4net;
using System.Reflection;
using dataStandard.UI;
using dataStandard.UI.Powershell;

namespace dataStandard.InvAddIn
{
    internal class InventorPropertyDefinition : IPropertyDefinition
    {
        private readonly string _sPropertyName = string.Empty;
        private readonly object _initialValue;
        private readonly object _initialCopyValue;
        private readonly TypeCode _typeCode = TypeCode.String;
        /// <summary>
        /// Kept as an object because it holds either text that parses as a boolean or something
        /// handed to the PowerShell validator.
        /// </summary>
        private readonly object _bRequiresValue = false;

        private readonly List<string> _listValues;
        /// <summary>
        /// The full double range serves as "no bound", and the range check in Validate runs only
        /// when a bound differs from it.
        /// </summary>
        private readonly double _minimum = double.MinValue;
        private readonly double _maximum = double.MaxValue;
        private readonly string _sRegex;

        public InventorPropertyDefinition(string sPropertyName, TypeCode typeCode, object initialValue, object initialCopyValue, object bRequiresValue, IEnumerable<string> listValues, double min, double max, string sRegex)
        {
            _sPropertyName = sPropertyName;
            _typeCode = typeCode;
            _initialValue = initialValue;
            _initialCopyValue = initialCopyValue;
            _bRequiresValue = bRequiresValue;
            // Copies the values into a list; a null sequence makes ToList throw.
            _listValues = listValues.ToList();
            _minimum = min;
            _maximum = max;
            _sRegex = sRegex;
        }

        public object RequiresValue => _bRequiresValue;
        public object InitialValue => _initialValue;
        public object InitialValueForNewProperty => InitialValueForProperty(_initialValue);
        public object InitialCopyValue => _initialCopyValue;
        public object InitialValueForCopyProperty => InitialValueForProperty(_initialCopyValue);
        public IEnumerable<string> ListValues => _listValues;

        /// <summary>
        /// Validates a property and checks whether an empty value is valid
        /// </summary>
        /// <param name="objVal"></param>
        /// <returns></returns>
        public bool Validate(object objVal)
        {
            // if this is a valid value, it also returns true 
            // if this value is not requested or if requested, an empty value is valid

            if (!ValidateRequiresValue(RequiresValue, objVal))
                return false;

            if (objVal != null && (_minimum > double.MinValue || _maximum < double.MaxValue))
            {
                var typeCode = Type.GetTypeCode(objVal.GetType());
                switch (typeCode)
                {
                    //https://msdn.microsoft.com/en-us/library/system.typecode(v=vs.110).aspx
                    case TypeCode.DateTime:
                        // Dates are compared by their Ticks, so the bounds must be given as tick
                        // counts.
                        var val = Convert.ToDateTime(objVal);
                        if (val.Ticks < _minimum || val.Ticks > _maximum)
                            return false;
                        break;
                    // Strings are checked by length: with minimum 0 and maximum 10 an 11-character
                    // value fails.
                    case TypeCode.String: // max length
                        if (objVal.ToString().Length < _minimum || objVal.ToString().Length > _maximum)
                            return false;
                        break;
                    default:
                        // Other types are converted to double; a failed conversion is logged and
                        // the value passes the range check.
                        try
                        {
                            var value = Convert.ToDouble(objVal);
                            if (value<_minimum || value>_maximum)
                                return false;
                        }
                        catch (Exception err)
                        {
                            log.Error(@"exception in general conversion", err);
                        }
                        break;
                }
            }

            if (!string.IsNullOrEmpty(_sRegex))
            {
                // The pattern is tested against the value's string form, where null becomes empty;
                // it matches anywhere in the text unless the pattern itself is anchored.
                if (!Regex.IsMatch(Convert.ToString(objVal), _sRegex))
                    return false;
            }

            return true;
        }

        public TypeCode TypeCode => _typeCode;

        private bool ValidateRequiresValue(object requiresValue, object value)
        {
            bool bValid = true;
            bool result;

            // A null rule counts as false; "True" or "false" in any case parse as booleans, and
            // any other value is passed to the PowerShell validator.
            if (!bool.TryParse((requiresValue ?? false).ToString(), out result))
            {
                bValid = VaultPowerShell.Instance().ValidatePScriptRequiresValue(requiresValue);
            }
            else if(result)
            {
                // A required value fails when it is null, empty or only whitespace.
                if (value == null || string.IsNullOrEmpty(value.ToString().Trim()))
                    bValid = false;
            }

            return bValid;
        }

        private object InitialValueForProperty(object initialValue)
        {
            object val = null;

            if (initialValue != null)
            {
                try
                {
                    // The text "now" in any case yields the current time for DateTime properties.
                    if (_typeCode == TypeCode.DateTime && string.Compare(initialValue.ToString(), @"now", ignoreCase:true) == 0)
                        val = DateTime.Now;
                    else
                        val = Convert.ChangeType(initialValue, _typeCode);
                }
                catch (Exception err)
                {
                    log.ErrorFormat("Exception in InitialValueForNewProperty for {0}: {1}", _sPropertyName, err.Message);
                }
            }

            // Reached both when there is no initial value and when conversion failed: for example
            // an Int32 property with initial value "abc" gets 0, while DateTime and unlisted types
            // stay null.
            if (val == null)
            {
                switch (_typeCode)
                {
                    case TypeCode.String:
                        val = string.Empty;
                        break;
                    case TypeCode.Boolean:
                        val = false;
                        break;
                    case TypeCode.DateTime:
                        val = null;
                        break;
                    case TypeCode.Int32:
                        val = 0;
                        break;
                    case TypeCode.Double:
                        val = 0.0;
                        break;
                    default:
                        val = null;
                        break;
                }
            }

            return val;
        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
