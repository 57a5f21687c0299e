/*
 * Holds one value shown in a dialog together with its original value; IsDirty compares the two.
 * WPF asks IDataErrorInfo for "Value", and each request checks the value against the per-property
 * rules. The public constructor builds the property from a server property instance and its
 * definition. The protected constructor builds a named value with no definition, Id -1, and
 * neither the user flag nor the system flag. Validation runs the rules in a fixed order and
 * returns the first failing message, localized where a UI string exists. When all rules pass, it
 * may rewrite the value to the configured case.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management.Automation;
using Autodesk.Connectivity.WebServices;
using Common;
using Common.Localization;

namespace CreateObject.WPF
{
    /// <summary>
    /// A property of the entity shown in a dialog: its value from the server, and the rules that
    /// decide whether the value may be saved, reported through IDataErrorInfo["Value"].
    /// </summary>
    public class Property : IProperty
    {
        private readonly PropDef _propDef;
        private readonly object _originalValue;
        private object _value;
        private IEnumerable<object> _listValues;
        private long? _catId;

        public Property(PropInst propInst, PropDefInfo propDefInfo, string uiDispName)
        {
            _propDef = propDefInfo.PropDef;
            // Name comes from the definition, not from uiDispName, so lookups by name do not
            // depend on the localized label.
            Name = _propDef.DispName;
            DispName = uiDispName ?? _propDef.DispName;
            Id = _propDef.Id;
            Typ = propInst.ValTyp.ToString();
            // Both fields get the server value, so a new property starts out not dirty.
            _value = _originalValue = propInst.Val;
        }

        protected Property(string name, object value, IEnumerable<object> listValues, string typ)
        {
            Name = DispName = name;
            // An id of -1 keeps these values out of AddProperties, which only sends properties
            // with ids above zero.
            Id = -1;
            Typ = typ;
            _value = _originalValue = value;
            _listValues = listValues;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public string Name { get; }

        public string DispName { get; }

        public long Id { get; }

        public string Typ { get; set; }

        public object Value
        {
            get { return _value; }
            set
            {
                // There is no equality check, so every assignment raises Value, IsDirty and
                // IsNotDirty, even when the value is the same.
                _value = value;
                OnPropertyChanged("Value");
                OnPropertyChanged("IsDirty");
                OnPropertyChanged("IsNotDirty");
            }
        }

        public IEnumerable<object> ListValues
        {
            // Readers never get null. The stored null still means "no list" to Validate, which
            // then skips the list rule.
            get { return _listValues ?? Enumerable.Empty<object>(); }
            set
            {
                _listValues = value;
                OnPropertyChanged("ListValues");
            }
        }

        /// <summary>
        /// This uses object.Equals, so boxed numbers compare by value. Editing a value back to the
        /// original makes the property clean again.
        /// </summary>
        public bool IsDirty => !Equals(_value, _originalValue);

        public bool IsNotDirty => !IsDirty;

        /// <summary>
        /// False when the server reports a compliance failure of this property for the entity.
        /// </summary>
        public bool IsCompliant { get; internal set; } = true;

        public bool IsNotCompliant => !IsCompliant;

        public virtual bool IsUserProperty => _propDef != null && !_propDef.IsSys;

        public virtual bool IsSysProperty => _propDef != null && _propDef.IsSys;

        /// <summary>
        /// The category chosen in the dialog; the property is shown when that category assigns it.
        /// </summary>
        public long? CatId
        {
            get { return _catId; }
            set
            {
                _catId = value;
                OnPropertyChanged("CatId");
            }
        }

        public IEnumerable<CatCfg> CatCfgs { get; set; } = Enumerable.Empty<CatCfg>();

        #region Validation Rules
        public bool IsObligatory { get; set; }

        public bool IsNotObligatory => !IsObligatory;

        public bool EnforceListValues { get; set; }

        /// <summary>
        /// The defaults are the extremes of int, so the length rules can never fail until they are
        /// set.
        /// </summary>
        public int MinimumLength { get; set; } = int.MinValue;

        public int MaximumLength { get; set; } = int.MaxValue;

        /// <summary>
        /// "Upper", "Lower" or "Title": the value is changed to that case when checked.
        /// </summary>
        public string Case { get; set; }

        public DateTime MinimumDate { get; set; } = DateTime.MinValue;

        public DateTime MaximumDate { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// When both limits keep their defaults, the numeric check is skipped. Setting either limit
        /// makes text that is not a number fail with VAL10.
        /// </summary>
        public int MinimumValue { get; set; } = int.MinValue;

        public int MaximumValue { get; set; } = int.MaxValue;
        #endregion

        public ScriptBlock CustomValidation { get; set; }

        public string CustomValidationErrorMessage { get; set; }

        public bool CanExecute()
        {
            // The property counts as valid when Validate returns no message. Validate may change
            // the value's case while it runs.
            return string.IsNullOrEmpty(this["Value"]);
        }

        public string Error => this["Value"];

        /// <summary>
        /// Only "Value" is validated; any other column reports no error.
        /// </summary>
        public string this[string columnName] => columnName == "Value" ? Validate() : string.Empty;

        private string Validate()
        {
            // Values that are not strings are checked through ToString. For example, the int 42 is
            // checked as "42", with length 2.
            var text = _value as string ?? _value?.ToString();
            if (string.IsNullOrEmpty(text))
                return IsObligatory ? Message("VAL1", "A value is required.") : string.Empty;
            // The comparison is ordinal and case-sensitive on the ToString forms. With the list
            // "A","B", the text "a" fails.
            if (EnforceListValues && _listValues != null && !_listValues.Any(v => string.Equals(v?.ToString(), text)))
                return string.Format(Message("VAL2", "The value must be one of: {0}"), string.Join(",", _listValues));
            if (text.Length < MinimumLength)
                return string.Format(Message("VAL3", "At least {0} characters are required."), MinimumLength);
            if (text.Length > MaximumLength)
                return string.Format(Message("VAL4", "At most {0} characters are allowed."), MaximumLength);
            // Only the date part is compared, so any time on MinimumDate's day passes.
            if (_value is DateTime date && date.Date < MinimumDate.Date)
                return string.Format(Message("VAL5", "The date must not be before {0}."), MinimumDate.Date);
            if (_value is DateTime laterDate && laterDate.Date > MaximumDate.Date)
                return string.Format(Message("VAL6", "The date must not be after {0}."), MaximumDate.Date);
            if (MinimumValue != int.MinValue || MaximumValue != int.MaxValue)
            {
                // Parsing follows the current culture. With MinimumValue 5, the text "3" fails
                // with VAL7 and "7.5" passes.
                if (!double.TryParse(text, out var number))
                    return Message("VAL10", "The value does not fit the type of the property.");
                if (number < MinimumValue)
                    return string.Format(Message("VAL7", "The value must be at least {0}."), MinimumValue);
                if (number > MaximumValue)
                    return string.Format(Message("VAL8", "The value must be at most {0}."), MaximumValue);
            }
            // The script gets the value as its argument, and its last boolean output decides. A
            // script that outputs no boolean fails, because LastOrDefault then gives false.
            if (CustomValidation != null && !CustomValidation.Invoke(_value).Select(o => o?.BaseObject).OfType<bool>().LastOrDefault())
                return CustomValidationErrorMessage ?? Message("VAL11", "The value is not valid.");
            // Case is applied only after every rule has passed.
            ApplyCase(text);
            return string.Empty;
        }

        private void ApplyCase(string text)
        {
            // Title lowers the text first, because ToTitleCase leaves all-caps words as they are.
            // With this step, "hELLO wORLD" becomes "Hello World".
            var cased = Case == "Upper" ? text.ToUpper()
                      : Case == "Lower" ? text.ToLower()
                      : Case == "Title" ? System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(text.ToLower())
                      : text;
            // Only string values are rewritten, and only when the case actually differs. This
            // avoids a Value assignment, with its notifications, on every check.
            if (_value is string && cased != text)
                Value = cased;
        }

        private static string Message(string id, string fallback)
        {
            // Falls back to the built-in English text when the localization has no entry for the
            // id.
            return DataStandardLocalization.Instance.UIString.TryGetUiString(id) ?? fallback;
        }
    }
}
