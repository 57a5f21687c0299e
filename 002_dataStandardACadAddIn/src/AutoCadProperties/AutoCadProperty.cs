/*
 * Holds one named property as a bindable view-model item that keeps an edited value, checks it
 * against rules and writes it back. Values come in through a constructor or the Value setter. They
 * are checked through the string indexer, which delegates to Validate, and leave through Save,
 * which hands their text to the supplied set action. Rules come from explicitly set tuning
 * properties or, failing those, from the PropDefInfo mapped to the current CatId via
 * AddPropDefInfoMapping. CanExecute gates saving and most of validation, so CatId, Categories and
 * IsMapped must be set before either is used.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Connectivity.WebServices;
using log4net;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.Powershell;
using dataStandard.UI.ViewModel;

namespace dataStandard.ACadAddIn.AutoCadProperties
{
    public class AutoCadProperty : ViewModelBase, IProperty
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Returned by Id; only the public constructor assigns it, so instances built through the
        /// internal constructors report 0.
        /// </summary>
        private readonly int _mappedVaultId;
        /// <summary>
        /// Receives the property name and the value text on Save; it may be null only when a
        /// starting value is given.
        /// </summary>
        private readonly Action<string, object> _setAction;
        private readonly IUIlocalization _uIlocalization;

        private readonly ObjectId _propertyId;
        protected string _propSetId = "{F29F85E0-4FF9-1068-AB91-08002B27B3D9}";
        protected TypeCode _typ;

        private List<object> _listValues = null;
        private readonly string _propertyName = null;
        private readonly string _dispName = null;
        private readonly object _propertyValue = null;
        private PropDefInfo _propDefInfo;
        private long? _catId;
        /// <summary>
        /// Current edited value. Validate rewrites it in place during type conversion and case
        /// normalization, and Save may replace it with a date string.
        /// </summary>
        protected object _tempValue = null;
        /// <summary>
        /// Set only by the public constructor. Validate uses it to choose between the built-in
        /// required check and the validator, whatever is later assigned through Validator.
        /// </summary>
        private Predicate<IProperty> _predicate;
        /// <summary>
        /// Accepts everything by default, so IsValid is true unless a predicate is supplied.
        /// </summary>
        private Predicate<IProperty> _validator = a => true;
        /// <summary>
        /// Set by the Value setter; CanExecute reads it so that a mapped property without a
        /// category is processed only after an edit.
        /// </summary>
        protected bool _isDirty;
        #region Tuning Properties
        /// <summary>
        /// Each nullable field below, when set, overrides the matching constraint read from the
        /// mapped PropDefInfo.
        /// </summary>
        private bool? _enforceListValues;
        private ScriptBlock _customValidation;
        private int? _minimumLength;
        private int? _maximumLength;
        private DateTime? _minimumDate;
        private DateTime? _maximumDate;
        private int? _minimumValue;
        private int? _maximumValue;
        private string _case;
        private bool? _isObligatory;
        private bool? _isMapped;
        #endregion Tuning Properties

        private List<Cat> _categories = new List<Cat>();
        /// <summary>
        /// True once ListValues has been assigned a non-null list; null lets the getter fall back
        /// to the mapped definition's list.
        /// </summary>
        private bool? _isListValueSet;
        /// <summary>
        /// Definitions keyed by category id; PropDefInfo returns the entry for the current CatId.
        /// </summary>
        private Dictionary<long, PropDefInfo> _propDefInfos = new Dictionary<long, PropDefInfo>();

        internal AutoCadProperty(object tempValue, Predicate<IProperty> pred, IUIlocalization uIlocalization) 
        {
            _tempValue = tempValue;
            _uIlocalization = uIlocalization;
            if (pred != null) _validator = pred;
        }

        internal AutoCadProperty(object tempValue, IEnumerable<string> listValues, Predicate<IProperty> pred) {
            _tempValue = tempValue;
            _listValues = listValues != null ? new List<object>(listValues) : new List<object>(); ;
            if (pred != null) _validator = pred;
        }

        public AutoCadProperty(int mappedVaultId, Action<string, object> setAction, 
            object tempValue, string name, IEnumerable<string> listValues, Predicate<IProperty> pred, IUIlocalization uIlocalization, 
            TypeCode typeCode = TypeCode.Empty) 
        {
            // At least one of a writer or a starting value is required.
            if (setAction == null && tempValue == null) throw new ArgumentException("both setAction and tempValue are null");
            _mappedVaultId = mappedVaultId;
            _setAction = setAction;
            _uIlocalization = uIlocalization;

            _propertyName = name;
            // Must run after _propertyName and _uIlocalization are assigned, because the lookup
            // reads both.
            _dispName = EvaluateDisplayName();
            _tempValue = tempValue == null ? null : InitTempValue(tempValue);
            _listValues = listValues == null ? new List<object>() : new List<object>(listValues);
            _predicate = pred;
            if(_predicate!=null)_validator = _predicate;
            _typ = typeCode;
            CategoryNames = new List<string>();
        }

        object InitTempValue(object tempValue)
        {
            bool Val;
            // Text that parses as a boolean becomes a bool, so "TRUE" yields true; any other value
            // keeps its original type and content.
            if (Boolean.TryParse(tempValue.ToString(), out  Val)) return Val; else return tempValue;
        }


        public virtual void Save()
        {
            // Nothing is written for byte arrays or for mapped properties outside the current
            // category; see CanExecute.
            if (!CanExecute()) return;

            if (((IProperty)this).DateOnly)
            {
                try
                {
                    // A date-only value is stored as its short date text in the current culture,
                    // and null becomes an empty string.
                    _tempValue = _tempValue != null ? Convert.ToDateTime(_tempValue).ToShortDateString() : string.Empty;
                }
                catch
                {
                    // A value that cannot be read as a date is passed on as its plain string form.
                    _tempValue = _tempValue.ToString();
                }
            }

            // The writer always receives text, with null sent as an empty string, and it runs
            // under the culture override.
            MyCultureOverride.Use(() => _setAction?.Invoke(Name, Value != null ? Value.ToString() : string.Empty));
        }

        public virtual int Id
        {
            get { return _mappedVaultId; }
        }

        public virtual string ParentId
        {
            get { return _propSetId; }
        }
        /// <summary>
        /// Returns the assigned type, or else String when there is no value,
        /// or else the type of the value
        /// </summary>
        public TypeCode Typ
        {
            get
            {
                return (_typ != TypeCode.Empty) ? _typ
                    : (Value == null) ? TypeCode.String
                    : System.Type.GetTypeCode(Value.GetType());
            }
            set
            {
                _typ = value;
            }
        }

        public PropDef PropDef
        {
            get
            {
                // Taken from the definition mapped to the current CatId; the setter ignores its
                // input.
                return (PropDefInfo != null) ? PropDefInfo.PropDef : null;
            }
            set { }
        }
        public PropDefInfo PropDefInfo
        {
            get
            {
                // Returns null until CatId is set and a mapping for that id has been added.
                return (_catId.HasValue && _propDefInfos.ContainsKey( _catId.Value)) ? _propDefInfos[_catId.Value] : null;
            }
            set
            {
                // A non-null definition replaces ListValues with the text of its list entries,
                // which marks the list as explicitly set; null is ignored.
                if (value != null)
                {
                    _propDefInfo = value;
                    var rawlistValArray = _propDefInfo.ListValArray ?? new object[] { };
                    ListValues = rawlistValArray.Select(a => a.ToString());
                }
            }
        }

        public void AddPropDefInfoMapping(long catId, PropDefInfo propDefInfo)
        {
            // Dictionary.Add throws when the category id is already mapped.
            _propDefInfos.Add(catId, propDefInfo);
        }

        public bool IsMapped
        {
            get
            {
                // Without an explicit setting, any registered mapping makes the property mapped.
                return _isMapped.HasValue ? _isMapped.Value : _propDefInfos.Count >0;
            }
            set
            {
                _isMapped = value;
            }
        }

        public virtual string Name { get { return _propertyName; } }
        /// <summary>
        /// An empty display name falls back to the raw property name.
        /// </summary>
        public virtual string DispName { get { return string.IsNullOrEmpty(_dispName) ? _propertyName : _dispName; } }
        public virtual object Value
        {
            get { if (_tempValue != null) return _tempValue; else return null;}
            set
            {
                _tempValue = value;
                // Marks the property as edited, which CanExecute requires before a mapped property
                // without a category is processed.
                _isDirty = true;
                OnPropertyChanged("Value");
                // IsValid and IsInvalid depend on the value, so both are announced with it.
                OnPropertyChanged("IsValid");
                OnPropertyChanged("IsInvalid");        
            }
        }

        public IEnumerable<object> ListValues
        {
            get
            {
                // Precedence: an explicitly assigned list first, then the mapped definition's list
                // entries as text, then the list given to a constructor.
                if (_isListValueSet == true) return _listValues;
                else
                    //if listvalues are not set lets refer to categorie restrictions
                    return (PropDefInfo != null)
                       ? (new Func<IEnumerable<string>>(() => {
                           var t = PropDefInfo.ListValArray ?? new object[0];
                           return t.Select(a => a.ToString());
                       }))()
                       : _listValues;
            }
            set
            {
                if (value != null)
                {
                    _listValues = new List<object>(value);
                    _isListValueSet = true;
                }
                else
                {
                    // Null clears the explicit list so the getter falls back again; with no
                    // mapping the getter then returns null.
                    _listValues = null;
                    _isListValueSet = null;
                }
                OnPropertyChanged("Value");
            }
        }

        public bool IsValid { get { return _validator(this); } }
        public bool IsInvalid { get { return !IsValid; } }

        /// <summary>
        /// Each constraint returns its explicit value if set, else the matching constraint of the
        /// mapped definition, else a sentinel that Validate reads as no limit, such as int.MinValue
        /// here for lengths. Setters raise a change for Value rather than for the constraint
        /// itself.
        /// </summary>
        public bool IsObligatory { get { return _isObligatory.HasValue ? _isObligatory.Value : ValidatedValue<bool>(PropConstrTyp.RequiresValue, false); }
            set { _isObligatory = value; OnPropertyChanged("Value"); }
        }
        public bool EnforceListValues { get { return _enforceListValues.HasValue ? _enforceListValues.Value : ValidatedValue<bool>(PropConstrTyp.EnforceListOfValues, false); }
            set { _enforceListValues = value; OnPropertyChanged("Value"); }
        }
        public int MinimumLength { get { return _minimumLength.HasValue ? _minimumLength.Value : ValidatedValue<int>(PropConstrTyp.MinimumLength, int.MinValue); }
            set { _minimumLength = value; OnPropertyChanged("Value"); }
        }
        public int MaximumLength { get { return _maximumLength.HasValue ? _maximumLength.Value : ValidatedValue<int>(PropConstrTyp.MaximumLength, int.MaxValue); }
            set { _maximumLength = value; OnPropertyChanged("Value"); }
        }
        /// <summary>
        /// Only a non-blank explicit Case overrides the mapped one.
        /// </summary>
        public string Case { get { return !string.IsNullOrWhiteSpace(_case) ? _case : ValidatedValue<string>(PropConstrTyp.Case, string.Empty); }
            set { _case = value; OnPropertyChanged("Value"); }
        }

        public DateTime MinimumDate { get { return _minimumDate.HasValue ? _minimumDate.Value : ValidatedValue<DateTime>(PropConstrTyp.MinimumDate, DateTime.MinValue); }
            set { _minimumDate = value; OnPropertyChanged("Value"); }
        }
        public DateTime MaximumDate { get { return _maximumDate.HasValue ? _maximumDate.Value : ValidatedValue<DateTime>(PropConstrTyp.MaximumDate, DateTime.MaxValue); }
            set { _maximumDate = value; OnPropertyChanged("Value"); }
        }
        public int MinimumValue { get { return _minimumValue.HasValue ? _minimumValue.Value : ValidatedValue<int>(PropConstrTyp.MinimumValue, int.MinValue); }
            set { _minimumValue = value; OnPropertyChanged("Value"); }
        }
        public int MaximumValue { get { return _maximumValue.HasValue ? _maximumValue.Value : ValidatedValue<int>(PropConstrTyp.MaximumValue, int.MaxValue); }
            set { _maximumValue = value; OnPropertyChanged("Value"); }
        }
        private bool ExecuteCustomValidation()
        {
            bool ValidationRes;
            // The script text, with $ and braces trimmed from its ends, is first read as a
            // literal, so a script whose text is $true counts as true without running; any other
            // text is evaluated through the PowerShell host.
            if (!Boolean.TryParse(_customValidation.ToString().Trim('$').TrimStart('{').TrimEnd('}'), out  ValidationRes))
            {
                ValidationRes = VaultPowerShell.Instance().ValidatePScriptRequiresValue(_customValidation);
            }
            
            return ValidationRes;
        }

        public ScriptBlock CustomValidation { get { return _customValidation; } set { _customValidation = value; OnPropertyChanged("Value"); }      }

        public List<string> CategoryNames { get; set; }
        public long? CatId { get { return _catId; } set { _catId = value; } }
        public Predicate<IProperty> Validator
        {
            get { return _validator; }
            set
            {
                // Null restores the accept-all validator.
                if (value != null)
                    _validator = value;
                else
                    _validator = a => true;
                OnPropertyChanged("Validator");
                OnPropertyChanged("IsValid");
                OnPropertyChanged("IsInvalid");
            }
        }


        /// <summary>
        /// Always empty; errors are reported only per column through the indexer.
        /// </summary>
        public string Error { get { return string.Empty; } private set { } }

        public string this[string columnName]
        {
            // Returns an empty string when the column is valid and a localized message otherwise.
            get { return Validate(columnName); }
        }

        private string Validate(string properyName)
        {
            // Only the Value column is checked; any other name yields an empty string.
            string ValidationText = string.Empty;
            switch (properyName)
            {
                case "Value":
                    // A custom script takes precedence and ends validation, so none of the checks
                    // below run, not even CanExecute.
                    if (_customValidation != null)
                    {
                        if (ExecuteCustomValidation())
                        {
                            ValidationText = string.Empty;
                        }
                        else
                        {
                            // A blank custom message falls back to the localized text stored under
                            // key VAL11.
                            ValidationText = string.IsNullOrWhiteSpace(CustomValidationErrorMessage) ? _uIlocalization.UIString["VAL11"] : CustomValidationErrorMessage;
                        }

                        break;
                    }

                    // Properties that would not be saved are reported as valid.
                    if (!CanExecute())
                    {
                        break;
                    }

                    if (!string.IsNullOrWhiteSpace(_tempValue?.ToString() ?? ""))
                    {
                        try
                        {
                            // Converts the value to Typ in place, so text "12" with Typ Int32
                            // becomes the integer 12 and every later check sees the converted
                            // value. A failed conversion reports a message and stops.
                            MyCultureOverride.Use(() => _tempValue = Convert.ChangeType(_tempValue, Typ));
                            log.InfoFormat("The {0} {1} has a new tempValue {2}", GetType(), Name, _tempValue);
                        }
                        catch (Exception)
                        {
                            ValidationText = _uIlocalization.UIString["VAL10"];
                            break;
                        }
                    }

                    // Without a constructor predicate only the required check applies; with one,
                    // the predicate replaces it.
                    if (_predicate == null)
                    {
                        if (IsObligatory)
                        {
                            if (_tempValue == null)
                            {
                                ValidationText = _uIlocalization.UIString["VAL1"];
                                break;
                            }
                            // A bool always counts as present; any other value must have non-empty
                            // text.
                            if (_tempValue is bool ? !bool.TryParse(_tempValue.ToString(), out bool notUsed) : string.IsNullOrEmpty(_tempValue.ToString()))
                            {
                                ValidationText = _uIlocalization.UIString["VAL1"];
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (IsInvalid)
                        {
                            ValidationText = _uIlocalization.UIString["VAL9"];
                            break;
                        }
                    }
                    // The rule checks run only on a non-empty value, in this order, and the first
                    // failing rule decides the message.
                    if (_tempValue != null && _tempValue.ToString().Length > 0)
                    {
                        if (EnforceListValues)
                        {
                            // Membership uses object equality or equal text with the list entries,
                            // because entries taken from the vault list are strings.
                            if (!ListValues.Any(a => Equals(a, _tempValue) || (a != null && a.ToString() == _tempValue.ToString())))
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL2"], string.Join(",", ListValues.Select(a => a.ToString())));
                                break;
                            }
                        }
                        if (MinimumLength != int.MinValue)
                        {
                            // A value that is not a string after conversion, such as an Int32,
                            // fails this check whenever a minimum length is set.
                            if (string.IsNullOrEmpty(_tempValue as string) || _tempValue.ToString().Length < MinimumLength)
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL3"], MinimumLength);
                                break;
                            }
                        }
                        if (MaximumLength != int.MaxValue)
                        {
                            if (string.IsNullOrEmpty(_tempValue as string) || _tempValue.ToString().Length > MaximumLength)
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL4"], MaximumLength);
                                break;
                            }
                        }
                        if (MinimumDate != DateTime.MinValue)
                        {
                            // Dates are compared by calendar day only; Convert.ToDateTime throws
                            // if the value cannot be read as a date.
                            if (_tempValue == null || Convert.ToDateTime(_tempValue).Date < MinimumDate.Date)
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL5"], MinimumDate.Date);
                                break;
                            }
                        }
                        if (MaximumDate != DateTime.MaxValue)
                        {
                            if (_tempValue == null || Convert.ToDateTime(_tempValue).Date > MaximumDate.Date)
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL6"], MaximumDate.Date);
                                break;
                            }
                        }
                        if (MinimumValue != int.MinValue)
                        {
                            // Convert.ToInt32 rounds doubles to the nearest integer and throws on
                            // non-numeric text.
                            if (_tempValue == null || Convert.ToInt32(_tempValue) < MinimumValue)
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL7"], MinimumValue);
                                break;
                            }
                        }
                        if (MaximumValue != int.MaxValue)
                        {
                            if (_tempValue == null || Convert.ToInt32(_tempValue) > MaximumValue)
                            {
                                ValidationText = string.Format(_uIlocalization.UIString["VAL8"], MaximumValue);
                                break;
                            }
                        }
                    }
                    // Case is applied only after every check passes and rewrites the stored value
                    // without a change notification; only string values are affected.
                    if (!string.IsNullOrEmpty(Case))
                    {
                        string tmp = _tempValue as string;
                        if (!string.IsNullOrEmpty(tmp))
                        {
                            switch (Case)
                            {
                                case "Upper":
                                    _tempValue = tmp.Trim().ToUpper(CultureInfo.CurrentCulture);
                                    break;

                                case "Lower":
                                    _tempValue = tmp.Trim().ToLower(CultureInfo.CurrentCulture);
                                    break;

                                case "Name":
                                    // For example, "  nEW tItle " is trimmed, lowered and
                                    // title-cased into "New Title".
                                    _tempValue = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(tmp.Trim().ToLower());
                                    break;

                                case "Sentence":
                                    // Only the first character changes, so "  nEW tItle " becomes
                                    // "NEW tItle".
                                    _tempValue = UppercaseFirst(tmp.Trim());
                                    break;
                            }
                        }
                    }
                    break;
            }

            return ValidationText;
        }

        protected bool CanExecute()
        {
            // Byte array values are never validated or saved.
            if (_tempValue is byte[]) return false;

            // Without a category, a mapped property proceeds only after an edit, while an unmapped
            // one always proceeds.
            if(!_catId.HasValue)
                if(IsMapped && !_isDirty)
                    return false;
                else
                    return true;
            else
                if(IsMapped && Categories.All(c => c.Id != _catId.Value))
                {
                    log.InfoFormat("Ignored for Validation/Save. Property doesnot belong to current selected CatId {0}.", _catId);
                    return false;
                }

            return true;
            
        }

        private T ValidatedValue<T>(PropConstrTyp propConstrTyp, object defaultValue)
        {
            // The default arrives as object and is cast back to T, so the caller must pass a value
            // already of type T.
            if (PropDefInfo == null) return (T)defaultValue;
            if (PropDefInfo.PropConstrArray == null) return (T)defaultValue;

            if (PropDefInfo.PropConstrArray == null) return (T)defaultValue;
            // A constraint for the current category wins over one stored with CatId -1; for
            // example, a MaximumLength of 20 for the current category is used even when a CatId -1
            // entry says 50.
            PropConstr c = PropDefInfo.PropConstrArray.FirstOrDefault(a => a.PropConstrTyp == propConstrTyp && _catId == a.CatId) ??
                PropDefInfo.PropConstrArray.FirstOrDefault(a => a.PropConstrTyp == propConstrTyp && -1 == a.CatId);
            // Empty constraint text falls back to the default; Convert.ChangeType throws on text
            // that does not fit T.
            if (c != null && !string.IsNullOrEmpty(c.Val))return (T)Convert.ChangeType(c.Val, typeof(T));
            return (T)defaultValue;
        }

        private string UppercaseFirst(string s)
        {
            if (string.IsNullOrEmpty(s)) return s;
            return Char.ToUpper(s[0]) + s.Substring(1);
        }

        private string EvaluateDisplayName()
        {
            if (_propertyName == null) return null;
            string DispName;
            switch (_propertyName)
            {
                case "Title":
                    DispName = GetLocalizedString("LBL2");
                    break;

                case "Author":
                    DispName = GetLocalizedString("LBL68");
                    break;

                case "Subject":
                    DispName = GetLocalizedString("LBL69");
                    break;

                case "Keywords":
                    DispName = GetLocalizedString("LBL70");
                    break;

                case "Comments":
                    DispName = GetLocalizedString("LBL7");
                    break;

                default:
                    // Any other name is looked up as its own localization key.
                    DispName = GetLocalizedString(_propertyName);
                    break;
            }
            // A missing translation falls back to the property name.
            return string.IsNullOrEmpty(DispName) ? _propertyName : DispName;
        }

 
        private string GetLocalizedString(string id)
        {
            if (_uIlocalization == null) return null;
            // An unknown key and a missing localization source both give null rather than an
            // exception.
            return _uIlocalization.UIString.ContainsKey(id) ? _uIlocalization.UIString[id] : null;
        }


        public List<Cat> Categories
        {
            get { return _categories; }
            set
            {
                _categories = value;
            }
        }


        public string CustomValidationErrorMessage { get; set; }

        /// <summary>
        /// Explicit interface member, reachable only through an IProperty reference, as Save does.
        /// </summary>
        bool IProperty.DateOnly { get; set; }
    }
}
