/*
 * Holds the settings of one property definition and checks candidate values against them. Validate
 * applies the required rule first, then a range, then a regular expression, and returns false at
 * the first failure. The required rule may be a boolean or a script evaluated through the shared
 * PowerShell host. InitialValueForNewProperty converts the configured initial value to the
 * declared type, or supplies a per-type default when that fails.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using log4net;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.Powershell;

namespace dataStandard.ACadAddIn.AutoCadProperties
{
    /// <summary>
    /// Embeds the validation rules of a property definition.
    /// </summary>
    public class AutoCadPropertyDefinition : IPropertyDefinition
    {
        private readonly TypeCode _typeCode;
        private readonly string _sPropertyName = string.Empty;
        private readonly object _initialValue = null;
        /// <summary>
        /// May hold a boolean or script text; Validate reads it through ToString.
        /// </summary>
        private readonly object _bRequiresValue = false;
        private readonly List<string> _listValues = null;
        /// <summary>
        /// These extreme doubles mean no bound, and Validate skips the range check when both are
        /// left at them.
        /// </summary>
        private readonly double _minimum = Double.MinValue;
        private readonly double _maximum = Double.MaxValue;
        private readonly string _sRegex = null;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private bool _syncDwgProperty;

        public AutoCadPropertyDefinition(string sPropertyName, TypeCode typeCode, object initialValue,
            object bRequiresValue, List<string> listValues, double min, double max, string sRegex, bool syncDwgProperty)
        {
            _sPropertyName = sPropertyName;
            _typeCode = typeCode;
            _initialValue = initialValue;
            _bRequiresValue = bRequiresValue;
            _listValues = listValues;
            _minimum = min;
            _maximum = max;
            _sRegex = sRegex;
            _syncDwgProperty = syncDwgProperty;
        }

        public object RequiresValue
        {
            get
            {
                return _bRequiresValue;
            }
        }

        public object InitialValue
        {
            get
            {
                return _initialValue;
            }
        }

        /// <summary>
        /// The settings of the 2D CAD program define no values for copies.
        /// </summary>
        public object InitialCopyValue => null;

        public object InitialValueForCopyProperty => null;

        public object InitialValueForNewProperty {
            get
            {
                object oInitialValueForNewProperty=null;
                if (_initialValue != null)
                    try
                    {
                        // Convert.ChangeType turns "5" into 5 for Int32; text such as "abc"
                        // throws, is logged, and the type default below is used.
                        oInitialValueForNewProperty = Convert.ChangeType(_initialValue, _typeCode);
                    }
                    catch (Exception exc) {
                        Log.ErrorFormat("Exception in InitialValueForNewProperty for {0}: {1}", _sPropertyName, exc.Message);
                    }

                if (oInitialValueForNewProperty == null) {
                    switch (_typeCode)
                    {
                        case TypeCode.String:
                            oInitialValueForNewProperty = string.Empty;
                            break;
                        case TypeCode.Boolean:
                            oInitialValueForNewProperty = false;
                            break;
                        // Dates have no default and stay null.
                        case TypeCode.DateTime:
                            oInitialValueForNewProperty = null;
                            break;
                        case TypeCode.Int32:
                            oInitialValueForNewProperty = 0;
                            break;
                        case TypeCode.Double:
                            oInitialValueForNewProperty = 0.0;
                            break;
                        default:
                            oInitialValueForNewProperty = null;
                            break;
                    }
                }
                return oInitialValueForNewProperty;
            }
        }

        
        public IEnumerable<string> ListValues
        {
            get
            {
                return _listValues;
            }
        }



        public bool Validate(object objVal)
        {
            // A null RequiresValue counts as false.
            if (!ValidateRequiresValue((RequiresValue ?? false).ToString(), objVal))
                return false;

            // The range is checked only for a non-null value and when at least one bound is set.
            if (objVal != null && (_minimum != Double.MinValue || _maximum != Double.MaxValue))
            {
                TypeCode typeCode = System.Type.GetTypeCode(objVal.GetType());

                switch (typeCode)
                {
                    case TypeCode.String:
                        // Strings are bounded by length, so with min 2 and max 5 the text "abcdef"
                        // fails at length 6.
                        if (objVal.ToString().Length < _minimum || objVal.ToString().Length > _maximum)
                            return false;
                        break;
                    case TypeCode.DateTime:
                        DateTime _time = Convert.ToDateTime(objVal);
                        // Dates are compared as tick counts, so the bounds must be given in ticks.
                        if (_time.Ticks < _minimum || _time.Ticks > _maximum)
                            return false;
                        break;
                    default:
                        try
                        {
                            // Other types are compared as doubles; a value that cannot be
                            // converted skips the range check.
                            double val = Convert.ToDouble(objVal);
                            if (val < _minimum || val > _maximum)
                                return false;
                        }
                        catch
                        {
                        }
                        break;
                }
            }

            // Regex.IsMatch succeeds on a match anywhere in the text unless the pattern is
            // anchored.
            if (objVal != null && !string.IsNullOrEmpty(_sRegex) && !Regex.IsMatch(objVal.ToString(), _sRegex))
            {
                Log.DebugFormat("{0} is not matching with the regular expression {1}", objVal.ToString(), _sRegex);
                return false;
            }

            return true;
        }

        public TypeCode TypeCode
        {
            get
            {
                return _typeCode;
            }
        }

        private bool ValidateRequiresValue(object requiresValue, object value)
        {
            bool valid = true;
            bool bRequiresValue;

            // Text that is neither true nor false is handed to the PowerShell host, and the host's
            // result alone decides validity without looking at the value.
            if (!Boolean.TryParse(requiresValue.ToString(), out bRequiresValue))
            {
                valid = VaultPowerShell.Instance().ValidatePScriptRequiresValue(requiresValue);
            }
            else
            {
                if ((bRequiresValue))
                {
                    // Whitespace-only text counts as missing.
                    if (value == null || string.IsNullOrEmpty(value.ToString().Trim()))
                        valid =false;
                }
            }
            return valid;
        }
    }
}
