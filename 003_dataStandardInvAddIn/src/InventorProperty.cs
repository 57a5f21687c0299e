/*
 * Wraps one Inventor document property, or a bare value, as a bindable and validatable view-model
 * item. Edits go into a temporary value. The IDataErrorInfo indexer checks that value against
 * explicit overrides or against property-definition constraints for the current category, and may
 * convert or re-case it along the way. Save writes it back to the Inventor property only when it
 * differs and belongs to the current category. Category mappings and CatId should be set before
 * validation reads constraints. The subclass handles a custom property that is not yet on the
 * document and adds it to a given property set on save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Localization;
using dataStandard.UI.Powershell;
using dataStandard.UI.ViewModel;
using log4net;

namespace dataStandard.InvAddIn
{
    // Property adapter for standard and extension properties.
    internal class InventorProperty : ViewModelBase, IProperty, IDataErrorInfo
    {
        /// <summary>
        /// Wrapped Inventor property. It stays null when the value-only constructor is used
        /// directly, and Name then returns null.
        /// </summary>
        protected readonly Inventor.Property _property;
        /// <summary>
        /// List values used when they were assigned explicitly, or when no PropDefInfo mapping
        /// exists for the current category.
        /// </summary>
        protected List<object> _listValues;
        /// <summary>
        /// Edited value held until Save. IsDirty compares it against the Inventor value, and
        /// Validate may replace it with a converted or re-cased version.
        /// </summary>
        protected object _tempValue;
        private readonly IUIlocalization _uIlocalization;

        /// <summary>
        /// Explicit type code. TypeCode.Empty makes the Typ getter fall back to the runtime type of
        /// Value, then to String.
        /// </summary>
        protected TypeCode _typ;
        /// <summary>
        /// Written only by the PropDefInfo setter. The PropDefInfo getter resolves through
        /// _propDefInfos and _catId instead.
        /// </summary>
        private PropDefInfo _propDefInfo;
        protected string _dispName;
        /// <summary>
        /// Current category id. It selects the mapping in _propDefInfos and the category-specific
        /// constraints in ValidatedValue. While it is null, CanExecute skips the category
        /// membership test.
        /// </summary>
        private long? _catId;
        /// <summary>
        /// Predicate given at construction. When non-null, Validate checks IsInvalid in place of
        /// the obligatory rule.
        /// </summary>
        private readonly Predicate<IProperty> _predicate;

        protected bool _isDirty; // Indicate whether value has changed.

        protected bool _isCustomProperty;
        public bool IsCustomProperty => _isCustomProperty;

        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        // Custom Validation - For both standard and custom.
        private bool? _isObligatory;
        /// <summary>
        /// Each nullable field below is an explicit override. While it is null, the matching getter
        /// reads the constraint from PropDefInfo through ValidatedValue.
        /// </summary>
        private bool? _enforceListValues;
        private System.Management.Automation.ScriptBlock _customValidation;
        private int? _minimumLength;
        private int? _maximumLength;
        private DateTime? _minimumDate;
        private DateTime? _maximumDate;
        private int? _minimumValue;
        private int? _maximumValue;
        private string _case;
        /// <summary>
        /// Null means IsMapped is derived from whether any category mapping was added.
        /// </summary>
        private bool? _isMapped = null;
        /// <summary>
        /// True only after a non-null ListValues assignment, which makes the explicit list win over
        /// PropDefInfo list values.
        /// </summary>
        private bool? _isListValueSet = null;

        /// <summary>
        /// Chains to the value-only constructor first, so the temp value, list values, validator
        /// and type are set before the Inventor property is attached.
        /// </summary>
        public InventorProperty(Inventor.Property prop, object tempValue, IEnumerable<string> listValues, Predicate<IProperty> pred, IUIlocalization uIlocalization, TypeCode typeCode = TypeCode.Empty)
            : this(tempValue, listValues, pred, uIlocalization, typeCode)
        {
            // At least one source of a value is required; a null prop with a non-null tempValue is
            // accepted.
            if (prop == null && tempValue == null)
            {
                throw new ArgumentException("both prop and tempValue are null");
            }

            _property = prop;

            if (_property != null && _property.Parent != null)
            {
                // For a parent set whose internal name equals the literal, the display name goes
                // through the localization table and falls back to the raw DisplayName. Other sets
                // use DisplayName unchanged. With no prop or parent, _dispName stays null.
                _dispName = _property.Parent.InternalName == "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}" ? EvaluateDisplayName(_property.DisplayName) : _property.DisplayName;
            }

            // The same internal-name literal test that picks localized display names marks the
            // property as custom.
            _isCustomProperty = _property != null && _property.Parent != null && _property.Parent.InternalName == "{D5CDD505-2E9C-101B-9397-08002B2CF9AE}";
        }

        // Experimental usage to use tempValues and NOT pass Inventor Properties.
        private Predicate<IProperty> _validator = a => true;
        /// <summary>
        /// Property definition info keyed by category id and filled by AddPropDefInfoMapping. Its
        /// count drives the IsMapped default.
        /// </summary>
        protected readonly Dictionary<long, PropDefInfo> _propDefInfos = new Dictionary<long, PropDefInfo>();
        protected List<string> _categoryNames = new List<string>();
        protected List<Cat> _categories = new List<Cat>();



        /// <summary>
        /// Builds the value-side state without an Inventor property. Picture values are converted
        /// here so that later code only ever sees a byte array for them.
        /// </summary>
        public InventorProperty(object tempValue, IEnumerable<string> listValues, Predicate<IProperty> pred, IUIlocalization uIlocalization, TypeCode typeCode = TypeCode.Empty)
        {
            var thumbnail = tempValue as stdole.IPictureDisp;
            // Converting to bytes matters downstream: CanExecute returns false for a byte array,
            // so thumbnails are neither validated nor saved. A failed extraction leaves null.
            _tempValue = thumbnail != null ? this.GetThumbnail(thumbnail) : tempValue;

            // Copies the incoming list so that later changes to the caller's sequence do not
            // affect this instance.
            _listValues = listValues == null ? new List<object>() : new List<object>(listValues);

            _predicate = pred;
            if (_predicate != null)
            {
                _validator = _predicate;
            }

            // Without an explicit type, the code is taken from the temp value. For example, 3.5
            // gives Double, and null gives Empty, so Typ then falls back at read time.
            _typ = typeCode == TypeCode.Empty ? Convert.GetTypeCode(_tempValue) : typeCode;

            _uIlocalization = uIlocalization;
        }

        /// <summary>
        /// Writes the temp value to the Inventor property. Picture values, unchanged values and
        /// properties that CanExecute rejects are skipped. Exceptions are logged, not rethrown.
        /// </summary>
        public virtual void Save()
        {
            // We don't support image save currently
            if (_property.Value is stdole.IPictureDisp)
            {
                return;
            }

            if (IsDirty() == false) return;

            if (!CanExecute()) return;

            try
            {
                // A blank edit resets the property to an empty value of its current type instead
                // of writing a blank. For example, an Int32 property holding 42 becomes 0. When
                // the Inventor value is null, the else branch writes the temp value as is.
                if (string.IsNullOrEmpty(_tempValue?.ToString() ?? "") && _property.Value != null)
                {
                    if (_property.Value is string) _property.Value = string.Empty;
                    if (_property.Value is Int32) _property.Value = 0;
                    if (_property.Value is decimal) _property.Value = 0m;
                    if (_property.Value is double) _property.Value = 0.0;
                    if (_property.Value is DateTime) _property.Value = new DateTime(1601, 1, 1); //hardcoded Minvalue as it works with Inventor's API else error/crash. Same applied to Format and Excel API.
                    if (_property.Value is bool) _property.Value = false;
                }
                else
                {
                    _property.Value = _tempValue;
                }
            }
            catch (Exception ex)
            {
                log.ErrorFormat("{0} error setting the value {1}", _property.Name, _tempValue);
                log.Error(ex);
            }

        }

        /// <summary>
        /// Reads the id from the wrapped property.
        /// </summary>
        public virtual int Id { get { return _property.PropId; } }

        public virtual string ParentId { get { return this._property.Parent.InternalName; } }

        /// <summary>
        /// Resolution order is the explicit or constructor type, then the runtime type of Value,
        /// then String when Value is null.
        /// </summary>
        public virtual TypeCode Typ
        {
            get
            {
                if (_typ != TypeCode.Empty)
                    return _typ;

                if (this.Value != null)
                    return Type.GetTypeCode(Value.GetType());

                return TypeCode.String;
            }
            set { _typ = value; }
        }

        /// <summary>
        /// Uses the override when set, otherwise the RequiresValue constraint for the category, and
        /// false when there is none.
        /// </summary>
        public bool IsObligatory
        {
            get
            {
                if (_isObligatory != null)
                    return _isObligatory.Value;
                
                return ValidatedValue<bool>(PropConstrTyp.RequiresValue, false);
            }
            set
            {
                _isObligatory = value;
                // Raising "Value" makes bound views re-query the Value column, so the changed rule
                // is applied to the current value.
                OnPropertyChanged("Value");
            }
        }
        public virtual string Name { get { return this._property?.Name; } }

        public virtual string DispName { get { return _dispName; } }

        /// <summary>
        /// Read through the category mapping; assignments are ignored.
        /// </summary>
        public PropDef PropDef
        {
            get
            {
                return PropDefInfo?.PropDef;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns the mapping for the current CatId, or null when CatId is unset or has no
        /// mapping.
        /// </summary>
        public PropDefInfo PropDefInfo
        {
            get
            {
                if (!_catId.HasValue || !_propDefInfos.ContainsKey(_catId.Value))
                {
                    return null;
                }
                return _propDefInfos[_catId.Value];
            }
            set
            {
                // Null is ignored. Otherwise ListValues receives the definition's list values as
                // strings, which sets _isListValueSet so that list takes precedence from then on.
                if (value == null) return;

                _propDefInfo = value;

                IEnumerable<object> listVals = _propDefInfo.ListValArray ?? new object[0];
                ListValues = listVals.Select(a => a.ToString());
            }
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if the same category id is added twice.
        /// </summary>
        public void AddPropDefInfoMapping(long catId, PropDefInfo propDefInfo)
        {
            _propDefInfos.Add(catId, propDefInfo);
        }

        public bool IsMapped
        {
            // An explicit assignment wins. Otherwise the property counts as mapped once at least
            // one category mapping exists.
            get { return _isMapped.HasValue ? _isMapped.Value : _propDefInfos.Count > 0; }
            set { _isMapped = value; }
        }

        /// <summary>
        /// Returns the localized text when the lookup yields non-whitespace text, otherwise the
        /// name unchanged.
        /// </summary>
        protected string EvaluateDisplayName(string propertyName)
        {
            string lclzdstring = GetLocalizedString(propertyName);

            if (!string.IsNullOrWhiteSpace(lclzdstring)) return lclzdstring;

            return propertyName;
        }

        /// <summary>
        /// Returns null when no localization object was given or the id is not a key in its table.
        /// </summary>
        private string GetLocalizedString(string id)
        {
            if (this._uIlocalization == null)
                return null;
            if (!this._uIlocalization.UIString.ContainsKey(id))
                return null;
            return _uIlocalization.UIString[id];
        }


        public virtual object Value
        {
            get { return _tempValue; }
            // Marks the value dirty without comparing it to the previous one. IsDirty later
            // compares against the Inventor value to decide whether a save is needed.
            set
            {
                _tempValue = value;

                _isDirty = true;

                OnPropertyChanged("Value");
                OnPropertyChanged("IsValid");
                OnPropertyChanged("IsInvalid");
            }
        }

        /// <summary>
        /// Precedence: an explicitly assigned list, then the current category's definition list as
        /// strings, then the constructor list.
        /// </summary>
        public virtual IEnumerable<object> ListValues
        {
            get
            {
                if (_isListValueSet == true)
                {
                    return _listValues;
                }

                if (PropDefInfo != null)
                {
                    IEnumerable<object> listVals = PropDefInfo.ListValArray != null ? PropDefInfo.ListValArray : new object[] { };

                    return listVals.Select(a => a.ToString());
                }

                return _listValues;
            }
            set
            {
                // Null clears the explicit list and returns to fallback mode. Without a
                // PropDefInfo, the getter then yields null.
                if(value == null)
                {
                    _isListValueSet = null;
                    _listValues = null;
                }
                else
                {
                    _listValues = new List<object>(value);
                    _isListValueSet = true;
                }
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// Evaluates the current validator against this instance on every read.
        /// </summary>
        public bool IsValid { get { return _validator(this); } }

        public bool IsInvalid { get { return !IsValid; } }

        /// <summary>
        /// Uses the override when set, otherwise the EnforceListVal constraint, defaulting to
        /// false.
        /// </summary>
        public bool EnforceListValues
        {
            get
            {
                // Ignore when iProperties set in IProperties.xml
                if (_enforceListValues != null)
                    return _enforceListValues.Value;

                return ValidatedValue<bool>(PropConstrTyp.EnforceListVal, false);
            }
            set
            {
                _enforceListValues = value;
                OnPropertyChanged("Value");
            }
        }
        
        /// <summary>
        /// int.MinValue is the "no limit" sentinel that Validate tests for before checking length.
        /// </summary>
        public int MinimumLength
        {
            get
            {
                if (_minimumLength != null)
                    return _minimumLength.Value;

                return ValidatedValue<int>(PropConstrTyp.MinLen, int.MinValue);
            }
            set
            {
                _minimumLength = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// int.MaxValue is the "no limit" sentinel for the maximum-length check.
        /// </summary>
        public int MaximumLength
        {
            get
            {
                if (_maximumLength != null)
                    return _maximumLength.Value;

                return ValidatedValue<int>(PropConstrTyp.MaxLen, int.MaxValue);
            }
            set
            {
                _maximumLength = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// An empty or whitespace override counts as unset and falls back to the Case constraint,
        /// whose empty default disables re-casing.
        /// </summary>
        public string Case
        {
            get
            {
                if (!string.IsNullOrWhiteSpace(_case))
                    return _case;

                return ValidatedValue<string>(PropConstrTyp.Case, string.Empty);
            }
            set
            {
                _case = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// DateTime.MinValue is the sentinel meaning no lower date bound.
        /// </summary>
        public DateTime MinimumDate
        {
            get
            {
                //HARDCODED string to target it set within IProperties.xml as "DateMin": 01/01/0001 00:00:00 - Value that works with Inventor API
                if (_minimumDate != null)
                    return _minimumDate.Value;

                return ValidatedValue<DateTime>(PropConstrTyp.DateMin, DateTime.MinValue);
            }
            set
            {
                _minimumDate = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// DateTime.MaxValue is the sentinel meaning no upper date bound.
        /// </summary>
        public DateTime MaximumDate
        {
            get
            {
                if (_maximumDate != null)
                    return _maximumDate.Value;

                return ValidatedValue<DateTime>(PropConstrTyp.DateMax, DateTime.MaxValue);
            }
            set
            {
                _maximumDate = value;
                OnPropertyChanged("Value");
            }
        }
        
        /// <summary>
        /// int.MinValue and int.MaxValue act as the "no bound" sentinels for the numeric range
        /// checks.
        /// </summary>
        public int MinimumValue
        {
            get
            {
                if (_minimumValue != null)
                    return _minimumValue.Value;

                return ValidatedValue<int>(PropConstrTyp.Min, int.MinValue);
            }
            set
            {
                _minimumValue = value;
                OnPropertyChanged("Value");
            }
        }

        public int MaximumValue
        {
            get
            {
                if (_maximumValue != null)
                    return _maximumValue.Value;

                return ValidatedValue<int>(PropConstrTyp.Max, int.MaxValue);
            }
            set
            {
                _maximumValue = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// A literal script text short-circuits PowerShell. For example, text $true trims to "true"
        /// and parses as true. Any text that does not parse as a boolean is evaluated through the
        /// PowerShell helper.
        /// </summary>
        private bool ExecuteCustomValidation()
        {
            bool result;

            if (!bool.TryParse(_customValidation.ToString().Trim('$').TrimStart('{').TrimEnd('}'), out result))
            {
                result = VaultPowerShell.Instance().ValidatePScriptRequiresValue(_customValidation);
            }

            return result;
        }

        /// <summary>
        /// Setting a script block makes Validate skip every other rule for the Value column.
        /// </summary>
        public System.Management.Automation.ScriptBlock CustomValidation
        {
            get { return _customValidation; }
            set
            {
                _customValidation = value;
                OnPropertyChanged("Value");
            }
        }

        public List<string> CategoryNames
        {
            get
            {
                return _categoryNames;
                 
            }
            set
            {
                _categoryNames = value;
            }
        }

        /// <summary>
        /// Changing the category alters which mapping, constraints and list values apply. No change
        /// notification is raised here.
        /// </summary>
        public long? CatId
        {
            get { return _catId;  }
            set
            {
                _catId = value;
            }
        }

        /// <summary>
        /// Null resets the validator to accept-all. IsValid and IsInvalid are re-raised so bound
        /// views refresh.
        /// </summary>
        public Predicate<IProperty> Validator
        {
            get { return _validator; }
            set
            {
               if(value == null)
                {
                    _validator = (a => true);
                }
                else
                {
                    _validator = value;
                }
                OnPropertyChanged("Validator");
                OnPropertyChanged("IsValid");
                OnPropertyChanged("IsInvalid");
            }
        }

        /// <summary>
        /// IDataErrorInfo per-column check. An empty string means the column is valid.
        /// </summary>
        public string this[string columnName]
        {
            get { return this.Validate(columnName); }
        }

        /// <summary>
        /// Only the "Value" column is checked. The order is custom script, then CanExecute, then
        /// type conversion, then the required or predicate check, then range checks, and finally
        /// re-casing. The first failure returns its localized message.
        /// </summary>
        private string Validate(string properyName)
        {
            // Check technical validation using the IPropertySetValueValidator
            // If the validators is not present in the category, the SDK default validation will kick off
            // and apply all existing rules in the validation rules check

            string message = String.Empty;
            if (properyName == "Value")
            {
                if (_customValidation != null)
                {
                    // A custom script replaces all other checks. On failure, the configured
                    // message is used, or VAL11 when none is set.
                    if (ExecuteCustomValidation())
                    {
                        message = String.Empty;
                    }
                    else
                    {
                        message = string.IsNullOrWhiteSpace(CustomValidationErrorMessage) ? this._uIlocalization.UIString["VAL11"] : CustomValidationErrorMessage;
                    }
                    return message;
                }

                // Properties that are not validated or saved, such as byte arrays or ones outside
                // the current category, report no error.
                if (!CanExecute()) return message;

                // Try changing the value to the type
                if (!string.IsNullOrWhiteSpace(_tempValue?.ToString() ?? ""))
                {
                    try
                    {
                        {
                            if (_property != null && _property.Value != null)
                            {
                                // The value is converted to the Inventor value's runtime type so
                                // that IsDirty's Equals can match. For example, text "12" against
                                // an Int32 becomes 12. A failed conversion returns VAL10.
                                _tempValue = Convert.ChangeType(_tempValue, _property.Value.GetType());
                            }
                            else
                            {
                                // With no existing Inventor value, the conversion targets Typ, so
                                // a String type leaves text unchanged.
                                _tempValue = Convert.ChangeType(_tempValue, Typ);
                            }
                        }

                        log.InfoFormat("The {0} {1} has a new tempValue {2}", this.GetType(), Name, _tempValue);
                    }
                    catch (Exception)
                    {
                        message = this._uIlocalization.UIString["VAL10"];
                        return message;
                    }
                }
                
                // The PropConstr Value
                // <PropConstr CatID="16" PropConstrTyp="4" Val="62" /> -> Max = 62 OR
                // <PropConstr PropConstrTyp="0" Val="2" CatId="16" /> -> Min = 2
                if (_predicate == null)
                {
                    // If this is supplied in configuration settings don't use the vault rules
                    if (IsObligatory)
                    {
                        // A required value fails when it is null or its text is empty.
                        if (_tempValue == null)
                        {
                            message = this._uIlocalization.UIString["VAL1"];
                            return message;
                        }
                        else if ((_tempValue is Boolean && !Boolean.TryParse(_tempValue.ToString(), out _)) || (string.IsNullOrEmpty(_tempValue.ToString())))
                        {
                            message = this._uIlocalization.UIString["VAL1"];
                            return message;
                        }
                    }
                }
                else if (IsInvalid)
                {
                    // A supplied predicate replaces the required check; a false result yields
                    // VAL9.
                    message = this._uIlocalization.UIString["VAL9"];
                    return message;
                }

                // Range checks run only for non-empty values, so a blank optional value passes all
                // of them.
                if (_tempValue != null && _tempValue.ToString().Length > 0)
                {
                    // Check for enforced list values action
                    if (EnforceListValues && !ListValues.Contains(_tempValue?.ToString() ?? ""))
                    {
                        // Membership is tested by string form, and the message lists the allowed
                        // values separated by commas.
                        message = string.Format(this._uIlocalization.UIString["VAL2"], string.Join(",", ListValues.Select(a => a.ToString())));
                        return message;
                    }

                    // Any non-string value fails this check once a minimum length is configured.
                    // For example, with a minimum of 2, "A" fails and "AB" passes.
                    if (MinimumLength != int.MinValue && (_tempValue as string == null || _tempValue.ToString().Length < MinimumLength))
                    {
                        message = string.Format(this._uIlocalization.UIString["VAL3"], MinimumLength);
                        return message;
                    }

                    if (MaximumLength != int.MaxValue && (_tempValue as string == null || _tempValue.ToString().Length > MaximumLength))
                    {
                        message = string.Format(this._uIlocalization.UIString["VAL4"], MaximumLength);
                        return message;
                    }

                    // Only the date parts are compared, so the time of day is ignored on both
                    // sides.
                    if (MinimumDate != DateTime.MinValue && (_tempValue == null || Convert.ToDateTime(_tempValue).Date < MinimumDate.Date))
                    {
                        message = string.Format(this._uIlocalization.UIString["VAL5"], MinimumDate.Date);
                        return message;
                    }

                    if (MaximumDate != DateTime.MaxValue && (_tempValue == null || Convert.ToDateTime(_tempValue).Date > MaximumDate.Date))
                    {
                        message = string.Format(this._uIlocalization.UIString["VAL6"], MaximumDate.Date);
                        return message;
                    }

                    // The value goes through Convert.ToInt32, so a Double such as 2.6 is compared
                    // as 3.
                    if (MinimumValue != int.MinValue && (_tempValue == null || Convert.ToInt32(_tempValue) < MinimumValue))
                    {
                        message = string.Format(this._uIlocalization.UIString["VAL7"], MinimumValue);
                        return message;
                    }

                    if (MaximumValue != int.MaxValue && (_tempValue == null || Convert.ToInt32(_tempValue) > MaximumValue))
                    {
                        message = string.Format(this._uIlocalization.UIString["VAL8"], MaximumValue);
                        return message;
                    }
                }

                // Re-casing writes _tempValue directly, bypassing the Value setter's dirty flag
                // and notifications. For example, under "Name", "jOHN smith" becomes "John Smith".
                // An unrecognized Case value leaves the text unchanged.
                if (!string.IsNullOrEmpty(Case) && (_tempValue as string) != null)
                {
                    var stringValue = _tempValue as string;

                    if (string.IsNullOrEmpty(stringValue))
                    {
                        return message;
                    }

                    switch (Case)
                    {
                        // All Caps
                        case "Upper":
                            _tempValue = stringValue.ToUpper(System.Globalization.CultureInfo.CurrentCulture);
                            break;
                        // no caps
                        case "Lower":
                            _tempValue = stringValue.ToLower(System.Globalization.CultureInfo.CurrentCulture);
                            break;
                        // Title Case
                        case "Name":
                            _tempValue = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(stringValue.ToLower());
                            break;
                        case "Sentence":
                            // Only the first character is raised, so "hello World" becomes "Hello
                            // World". The empty-string return above keeps the index access in
                            // range.
                            _tempValue = this.UppercaseFirst(stringValue);
                            break;
                    }
                }
            }

            return message;
        }

        /// <summary>
        /// Decides whether a property is validated and saved; Validate and both Save methods
        /// consult it.
        /// </summary>
        protected bool CanExecute()
        {
            if (_tempValue is Byte[])
            {
                return false;
            }

            // Without a category, an unchanged mapped property is skipped, while an unmapped one
            // always proceeds.
            if (!_catId.HasValue)
            {
               // Don't validate a value that has not changed.
               if (IsMapped && IsDirty() == false) return false;
               return true;
            }

            // Always validate AND save if property maps to category
            if (IsMapped && Categories.All(c => _catId.HasValue && c.Id != _catId.Value))
            {
                // For example, with categories 5 and 7, CatId 9 is skipped and CatId 7 proceeds.
                // An empty Categories list also skips a mapped property, because All returns true
                // for an empty list.
                log.InfoFormat("Ignored for Validation/Save. Property doesnot belong to current selected CatId {0}.", _catId);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Not dirty when the Inventor value equals the temp value or both are null; otherwise the
        /// flag set by the Value setter decides. Equals is type-sensitive, so Int32 5 and Double
        /// 5.0 count as different.
        /// </summary>
        protected virtual bool IsDirty()
        {
            if (_property.Value != null && _property.Value.Equals(_tempValue))
            {               
                return false;
            }

            if(_property.Value == null && _tempValue == null)
            {
                return false;
            }
            return _isDirty;
        }

        /// <summary>
        /// Enforce SDK Default Validation when validator(s) are missing from category
        /// </summary>
        /// <param name="propConstrTyp"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private T ValidatedValue<T>(PropConstrTyp propConstrTyp, object defaultValue)
        {
            // Returns the default when no mapping or constraint array exists. It looks for a
            // constraint for the current CatId first, then for one with CatId -1 that applies to
            // every category.
            if (PropDefInfo == null)
            {
                return (T)defaultValue;
            }
           
            // IProperties sets the Category constraint
            if(PropDefInfo.PropConstrArray == null)
            {
                return (T)defaultValue;
            }

            PropConstr propConstr = PropDefInfo.PropConstrArray.FirstOrDefault(a => a.PropConstrTyp == propConstrTyp && _catId == a.CatId) ??              
                // Constraint set at a property definitions level (Wide)
                PropDefInfo.PropConstrArray.FirstOrDefault(a => a.PropConstrTyp == propConstrTyp && -1 == a.CatId);


            if (propConstr != null && !string.IsNullOrEmpty(propConstr.Val))
            {
                // The constraint's text value is converted to T. For example, "True" becomes a
                // bool and "62" becomes an int; an empty Val keeps the default.
                return (T)Convert.ChangeType(propConstr.Val, typeof(T));
            }

            return (T)defaultValue;
        }

        private string UppercaseFirst(string s)
        {
            // Return char and concat substring.
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        /// <summary>
        /// Turns a picture into a square image scaled to 200, then into PNG bytes. It returns an
        /// empty array when squaring yields null and null when extraction throws.
        /// </summary>
        private byte[] GetThumbnail(stdole.IPictureDisp pictureDisp)
        {
            try
            {
                byte[] thumbnailByteArray = { };

                using (var picture = ThumbnailExtractor.GetPictureFromIPicture(pictureDisp))
                {
                    using (var thumbnail = ThumbnailHelper.MakeSquare(picture))
                    {
                        if (thumbnail != null)
                        {
                            thumbnailByteArray = ImageToByteArray(thumbnail);
                            thumbnail.Dispose();
                        }
                    }
                }

                return thumbnailByteArray;
            }
            catch (Exception exc)
            {
                log.ErrorFormat("Failed to extract thumbnail: {0}", exc.Message);
                return null;
            }
        }

        /// <summary>
        /// Scales the image through ThumbnailHelper with size 200, encodes it as PNG and returns
        /// the stream contents.
        /// </summary>
        private static byte[] ImageToByteArray(Image thumbNail)
        {
            byte[] thumbnailRresult;

            using (var ms = new MemoryStream())
            {
                using (var resizedImage = ThumbnailHelper.ScaleImage(thumbNail, 200, false))
                {
                    resizedImage.Save(ms, ImageFormat.Png);
                    thumbnailRresult = ms.ToArray();
                }
            }

            return thumbnailRresult;
        }

        /// <summary>
        /// Always empty; messages come only from the per-column indexer.
        /// </summary>
        public string Error
        {
            get { return string.Empty; }
            private set { }
        }

        /// <summary>
        /// Categories the property belongs to, consulted by CanExecute against CatId.
        /// </summary>
        public List<Cat> Categories
        {
            get { return _categories; }
            set { _categories = value; }
        }

        public string CustomValidationErrorMessage { get; set; }

        public bool DateOnly { get; set; }
    }

    // New custom property not yet on document.
    internal class InventorNewCustomProperty : InventorProperty
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _sPropName;

        /// <summary>
        /// Target set for the new property; its InternalName serves as ParentId.
        /// </summary>
        private readonly Inventor.PropertySet _customPropSet;

        /// <summary>
        /// The name and set are required. There is no Inventor property, so _property stays null
        /// and the display name comes from the localization lookup.
        /// </summary>
        public InventorNewCustomProperty(string sPropName, object tempValue, TypeCode typeCode, IEnumerable<string> listValues, Inventor.PropertySet customPropSet, Predicate<IProperty> pred, IUIlocalization uIlocalization)
            : base(tempValue, listValues, pred, uIlocalization, typeCode)
        {
            if (string.IsNullOrEmpty(sPropName))
            {
                throw new ArgumentNullException("sPropName");
            }

            if (customPropSet == null)
            {
                throw new ArgumentNullException("customPropSet");
            }

            _sPropName = sPropName;
            _dispName = EvaluateDisplayName(_sPropName);

            _customPropSet = customPropSet;

            _isCustomProperty = true;
        }

        /// <summary>
        /// Adds the value to the property set under the stored name. CanExecute gates the save,
        /// blanks become typed defaults, and errors are logged.
        /// </summary>
        public override void Save()
        {
            if (CanExecute() == false) return;

            if (string.IsNullOrWhiteSpace(Value?.ToString() ?? ""))
            {
                // The default follows the type given at construction. For example, Int32 gives 0.
                // Assigning through Value also marks the property dirty.
                switch (_typ)
                {
                    case TypeCode.String:
                        Value = string.Empty;
                        break;
                    case TypeCode.Boolean:
                        Value = false;
                        break;
                    case TypeCode.DateTime:
                        Value = new DateTime(1601,1,1); //HardCoded - Minvalue is not supported in API
                        break;
                    case TypeCode.Int32:
                        Value = 0;
                        break;
                    case TypeCode.Double:
                        Value = 0.0;
                        break;
                    case TypeCode.Decimal:
                        Value = 0.0m;
                        break;
                    default:
                        Value = string.Empty;
                        break;
                }
            }

            if (Value == null)
            {
                log.Error("Cannot save null value for property: " + _sPropName);
                return;
            }

            try
            {
                // The value is passed before the name, matching the argument order used for the
                // property set's Add.
                _customPropSet.Add(Value, _sPropName);
            }
            catch (Exception ex)
            {
                log.Error("Error in InventorNewCustomProperty.Save for Property: " + _sPropName + ex);
            }
        }

        public override string Name { get { return _sPropName; } }

        public override string DispName { get { return _dispName; } }

        /// <summary>
        /// -1 stands for "no Inventor id yet", since the property does not exist on the document.
        /// </summary>
        public override int Id { get { return -1; } }

        public override string ParentId { get { return this._customPropSet.InternalName; } }

        /// <summary>
        /// With no Inventor value to compare against, only the Value setter's flag decides.
        /// </summary>
        protected override bool IsDirty() { return _isDirty; }
    }
}
