/*
 * Shows several IProperty objects as one property. The name and list values come from the first
 * property. Value reads "Varies" when the values differ, and a written value goes to every
 * property. The group counts as invalid if any property in it is invalid. An observer on each
 * property's Value raises change notices for Value, ValueVaries, IsValid and IsInvalid, so a view
 * bound here follows edits made to any property in the group. SetProperties can later swap the
 * group; it rebuilds the observers and signals that every property changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management.Automation;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using dataStandard.Interfaces.Interfaces;
// ReSharper disable PropertyCanBeMadeInitOnly.Global

namespace dataStandard.UI.ViewModel
{
    public class MultiProperty : ViewModelBase, IMultiProperty
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private readonly Dictionary<string, string> _uiString;
        private List<IProperty> _properties;
        private string _name;
        private IEnumerable<object> _listValues;

        /// <summary>
        /// Holds one observer per wrapped property. The list is cleared and refilled by
        /// SetProperties, so it tracks only the current group.
        /// </summary>
        readonly List<PropertyObserver<IProperty>> _propertyObservers = new List<PropertyObserver<IProperty>>();

        public MultiProperty(IEnumerable<IProperty> properties, Dictionary<string, string> uiString)
        {
            _uiString = uiString;
            SetProperties(properties);
        }

        /// <summary>
        /// With an empty sequence, the list is replaced but only an error is logged. The name, list
        /// values and observers keep their earlier values, and no change is raised.
        /// </summary>
        public void SetProperties(IEnumerable<IProperty> properties)
        {
            _properties = properties.ToList();
            if (_properties.Count == 0)
            {
                log.Error("creating multiproperty with empty property list");
                return;
            }

            _listValues = _properties[0].ListValues;
            _name = _properties[0].Name;
            UpdatePropertyObservers();
            // An empty property name tells listeners that every property may have changed.
            OnPropertyChanged(""); // update all properties
        }

        private void UpdatePropertyObservers()
        {
            _propertyObservers.Clear();
            // Each handler runs when its property's Value changes, so a change to one property
            // updates the combined Value and the validity flags.
            _properties.ForEach(a => { _propertyObservers.Add(new PropertyObserver<IProperty>(a).RegisterHandler(b => b.Value, _ => { OnPropertyValueChanged(); })); });
        }

        private void OnPropertyValueChanged()
        {
            OnPropertyChanged("Value");
            OnPropertyChanged("ValueVaries");
            OnPropertyChanged("IsValid");
            OnPropertyChanged("IsInvalid");
        }

        public void Save()
        {
            Exception failure = null;
            // A throwing save is logged and the later documents are still saved; the first
            // failure is then passed on to the caller.
            foreach (var property in _properties)
            {
                try
                {
                    property.Save();
                }
                catch (Exception e)
                {
                    log.Error("error while saving properties", e);
                    failure = failure ?? e;
                }
            }
            // The first failure is wrapped as the inner exception, so callers catch
            // InvalidOperationException rather than the original exception type.
            if (failure != null)
                throw new InvalidOperationException("error while saving properties", failure);
        }

        // Currently 'MultiProperties' are used for occurrences with varying property values which do not support editing values
        // So the id, parentId and typ are currently not used for multi properties

        public int Id
        {
            get { return _properties[0].Id; }
        }

        public string ParentId
        {
            get { return _properties[0].ParentId; }
        }

        public TypeCode Typ
        {
            get { return _properties[0].Typ; }
            // Setting Typ changes only the first wrapped property.
            set { _properties[0].Typ = value; }
        }

        public bool IsObligatory { get; set; }

        public string Name
        {
            get { return _name; }
        }

        public object Value
        {
            // Example: values 5 and 5 give 5, while 5 and 7 give "Varies". If reading a value
            // throws, the error is logged and null is returned.
            get
            {
                object val = null;
                try
                {
                    if (ValueVaries)
                    {
                        val = "Varies";
                    }
                    else
                    {
                        val = _properties[0].Value;
                    }
                }
                catch (Exception e)
                {
                    log.Error("error while getting value", e);
                }

                return val;
            }
            // The value is written to each property in turn. If one write throws, the earlier
            // properties keep the new value and the later ones are left unchanged; the error is
            // logged and not rethrown.
            set
            {
                try
                {
                    _properties.ForEach(a => { a.Value = value; });
                    OnPropertyChanged("Value");
                    OnPropertyChanged("ValueVaries");
                }
                catch (Exception e)
                {
                    log.Error("error while setting value", e);
                }
            }
        }


        public IEnumerable<object> ListValues
        {
            get { return _listValues; }
            set
            {
                _listValues = value;
            }
        }


        /// <summary>
        /// Validation indexer: only the "Value" column can give a message, which is the "VAL9" UI
        /// string, shown when any wrapped property is invalid.
        /// </summary>
        public string this[string columnName] { get { return Validate(columnName); } }
        public bool IsValid
        {
            get { return !_properties.Any(a => a.IsInvalid); }
        }

        public bool IsInvalid
        {
            get { return _properties.Any(a => a.IsInvalid); }
        }

        public bool EnforceListValues { get; set; }

        public int MinimumLength { get; set; }

        public int MaximumLength { get; set; }

        public string Case { get; set; }

        public DateTime MinimumDate { get; set; }

        public DateTime MaximumDate { get; set; }

        public int MinimumValue { get; set; }

        public int MaximumValue { get; set; }

        /// <summary>
        /// No code here assigns it, so it stays null.
        /// </summary>
        public string DispName { get; private set; }

        // Multiproperties will not support editing user definable properties
        public PropDef PropDef { get; set; }

        public PropDefInfo PropDefInfo { get; set; }

        public bool IsMapped { get; set; }

        public List<string> CategoryNames { get; set; }

        public long? CatId { get; set; }

        public List<Cat> Categories { get; set; }

        public void AddPropDefInfoMapping(long catId, PropDefInfo propDefInfo)
        {
            // ignore function for multiproperties
        }

        /// <summary>
        /// A null or other column name gives an empty string, which means no error.
        /// </summary>
        private string Validate(string properyName)
        {
            var ret = string.Empty;
            if (properyName != null && (properyName == "Value" && IsInvalid))
            {
                ret = _uiString["VAL9"];
            }
            return ret;
        }

        public string Error
        {
            get { return string.Empty; }
            private set { }
        }

        public ScriptBlock CustomValidation { get; set; }

        public string CustomValidationErrorMessage { get; set; }

        public bool DateOnly { get; set; }

		/// <summary>
		/// Counts distinct values using each value's Equals. With zero or one property the result
		/// is false. If reading the values throws, false is returned after logging.
		/// </summary>
		public bool ValueVaries
        {
            get
            {
                var result = false;
                try
                {
                    result = _properties.Select(a => a.Value).Distinct().Count() > 1;
                }
                catch (Exception e)
                {
                    log.Error("error while calling ValueVaries", e);
                }
                return result;
            }
        }
    }
}
