using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.DwgProperty;
using dataStandard.Interfaces;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.ViewModel;
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace dataStandard.ACadAddIn.AutoCadProperties
{
    internal class AutoCadProperties : ViewModelBase, IPropertyCollection
    {
        private readonly IPropertyDefinitionInformation _propDefs;
        private readonly IPathAndFileNameHandler _pathAndFileNameHandler;
        private readonly IUIlocalization _uIlocalization;
        private readonly bool _editMode;
        private readonly IDwgPropertySummaryInfo _dwgPropertySummaryInfo;
        private readonly ObservableCollection<IProperty> _properties = new ObservableCollection<IProperty>();
        private readonly List<PropertyObserver<AutoCadProperty>> _observerList = new List<PropertyObserver<AutoCadProperty>>();
        private readonly HashSet<string> _listPropNames;
        private static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private const string PfhTag = "{PathAndFileNameHandler.";

        public AutoCadProperties(Database database, IPropertyDefinitionInformation propDefs, IPathAndFileNameHandler autoCadPathAndFileNameHandler, IUIlocalization uIlocalization, bool editMode)
        {
            _propDefs = propDefs;
            _pathAndFileNameHandler = autoCadPathAndFileNameHandler;
            _uIlocalization = uIlocalization;
            _editMode = editMode;
            try
            {

                // Without a database the summary info and the name set stay null. Any exception
                // below is only logged and not rethrown, so the collection can end up partly
                // filled.
                if (database != null)
                {
                    _dwgPropertySummaryInfo = new DwgPropertySummaryInfo(new Autodesk.AutoCAD.DatabaseServices.DatabaseSummaryInfoBuilder(database.SummaryInfo));
                    _listPropNames = new HashSet<string>();
                    // Drawing properties are collected before the definitions are checked, so that
                    // _listPropNames already holds every existing name. Otherwise a defined
                    // property would be created a second time.
                    AddStandardPropertiesFirst();
                }
                CreateCustomPropertiesForNotExistingProperties();
            }
            catch (Exception ex)
            {
                Log.Error("Exception occured: " + ex);
            }
        }
        private void AddStandardPropertiesFirst()
        {
            AutoCadProperty p = null;
            foreach (StandardProperties standardProp in _dwgPropertySummaryInfo.StandardProperties)
            {
                IPropertyDefinition propDef = null;
                if (_propDefs != null && _propDefs.Definitions.ContainsKey(standardProp.Name)) propDef = _propDefs.Definitions[standardProp.Name];
                // A definition adds list values, and adds a validator only when RequiresValue is
                // set. Without a definition the property has no list and no validator.
                p = propDef != null ? new AutoCadProperty(standardProp.MappedVaultId, (string s, object o) => _dwgPropertySummaryInfo.SetProperty(s, o), _dwgPropertySummaryInfo.GetProperty(standardProp.Name),
                        standardProp.Name, propDef.ListValues, propDef.RequiresValue != null ? (a => propDef.Validate(a.Value)) : (Predicate<IProperty>)null, _uIlocalization, TypeCode.Empty) :
                new AutoCadProperty(standardProp.MappedVaultId, (string s, object o) => _dwgPropertySummaryInfo.SetProperty(s, o), _dwgPropertySummaryInfo.GetProperty(standardProp.Name),
                                                            standardProp.Name, Enumerable.Empty<string>(), null, _uIlocalization, TypeCode.Empty);
                _properties.Add(p);
                _listPropNames.Add(standardProp.Name);
                // Configured initial values replace the drawing's values only outside edit mode.
                if (!_editMode && propDef != null && propDef.InitialValue != null)
                {
                    p.Value = EvaluateInitialValue(propDef.InitialValue, _pathAndFileNameHandler);
                }
            }
            // add custom properties which are not a standard drawing property
            foreach (var key in _dwgPropertySummaryInfo.CustomPropertyTable.Keys)
            {
                IPropertyDefinition propDef = null;
                if (_propDefs != null && _propDefs.Definitions.ContainsKey(key.ToString()))
                {
                    propDef = _propDefs.Definitions[key.ToString()];
                }
                // A custom key with the same name as a standard property is not added again, so
                // the standard property keeps that name.
                if (!_listPropNames.Contains(key.ToString()))
                {
                    p = (propDef != null) ? new CustomProperty((string s, object o) => _dwgPropertySummaryInfo.SetProperty(s, o), _dwgPropertySummaryInfo.GetProperty(key.ToString()),
                                                    TypeCode.Empty, key.ToString(), propDef.ListValues, (propDef.RequiresValue != null ? a => propDef.Validate(a.Value) : (Predicate<IProperty>)null), _uIlocalization) :
                                      new CustomProperty((string s, object o) => _dwgPropertySummaryInfo.SetProperty(s, o), _dwgPropertySummaryInfo.GetProperty(key.ToString()),
                                                    TypeCode.Empty, key.ToString(), null, null, _uIlocalization);
                    _properties.Add(p);
                    _listPropNames.Add(key.ToString());
                    if (!_editMode && propDef != null && propDef.InitialValue != null)
                    {
                        p.Value = EvaluateInitialValue(propDef.InitialValue, _pathAndFileNameHandler);
                    }
                }
            }
            // The category and numbering-scheme fields always exist after this point, starting
            // empty. Unlike the entries above, they are written through SetCustomProp.
            if (!_listPropNames.Contains("VDS_Category"))
            {
                var cp = new CustomProperty((string s, object o) => _dwgPropertySummaryInfo.SetCustomProp(s, o), string.Empty,
                     TypeCode.String, "VDS_Category", null, null, _uIlocalization);
                _properties.Add(cp);
                _listPropNames.Add("VDS_Category");
            }
            if (!_listPropNames.Contains("VDS_NumSchm"))
            {
                var cp = new CustomProperty((string s, object o) => _dwgPropertySummaryInfo.SetCustomProp(s, o), string.Empty,
                     TypeCode.String, "VDS_NumSchm", null, null, _uIlocalization);
                _properties.Add(cp);
                _listPropNames.Add("VDS_NumSchm");
            }
        }

        private void CreateCustomPropertiesForNotExistingProperties()
        {            
            // create not existing custom properties which are defined in propertydefinition
            if (_propDefs != null)
            {
                foreach (var prop in _propDefs.Definitions)
                {
                    string propKey = prop.Key;
                    IPropertyDefinition propDef = prop.Value;

                    // A definition creates a property only when its name is not already present
                    // and it has an InitialValueForNewProperty.
                    if (!_listPropNames.Contains(propKey))
                    {
                        var custValue = propDef.InitialValueForNewProperty;
                        if (custValue != null)
                        {
                            custValue = EvaluateInitialValue(custValue, _pathAndFileNameHandler);
                            // The value goes into the summary info right away, before Save is
                            // called.
                            _dwgPropertySummaryInfo.SetCustomProp(propKey, custValue);
                            var autoCadProperty = new CustomProperty((string s, object o) => _dwgPropertySummaryInfo.SetCustomProp(s, o), custValue,
                                                                                 propDef.TypeCode, propKey, propDef.ListValues, (propDef.RequiresValue != null ? a => propDef.Validate(a.Value) : (Predicate<IProperty>)null), _uIlocalization);
                            _properties.Add(autoCadProperty);
                            Log.InfoFormat("AutoCAD custom property \"{0}={1}\"", autoCadProperty.Name, (autoCadProperty.Value ?? string.Empty).ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The argument is ignored. Any change to a value or validator makes the UI query IsValid
        /// again.
        /// </summary>
        private void PropertyValidChanged(AutoCadProperty autoCadProperty)
        {
          OnPropertyChanged("IsValid");
        }

        public void Save()
        {
            Log.Debug("Entering AutoCadProperties.Save. Property count: " + _properties.Count);

            var count = 0;           
            // Null entries are logged and skipped. Each property writes itself back through the
            // setter delegate it was given.
            foreach (IProperty prop in _properties)
            {                
                count++;
                if(prop != null)
                {
                    Log.Debug(count + " - AutoCadProperties.Save: " + (prop.Name ?? "NameIsNull") + "=" + (prop.Value ?? string.Empty));
                    prop.Save();
                }
                else Log.Error(count + " - AutoCadProperties.Save: prop is null");
            }
            Log.Debug("Leaving AutoCadProperties.Save");
        }

        public bool IsValid
        {
            get
            {
                Log.Debug("Entering AutoCadProperties.IsValid");
                foreach (IProperty prop in _properties)
                {                    
                    // Every property must implement IDataErrorInfo, or the cast throws. Any
                    // non-blank error text for "Value" makes the whole collection invalid, and the
                    // check stops at the first such property.
                    if (!String.IsNullOrWhiteSpace(((IDataErrorInfo)prop)["Value"]))
                    {
                        Log.InfoFormat("The property {0}={1} is not valid, therefore the save button will be inactive.", prop.Name, (prop.Value ?? string.Empty).ToString());
                        return false;
                    }
                }
                Log.Debug("Leaving AutoCadProperties.IsValid");
                return true;
            }
        }

        public IEnumerator<IProperty> GetEnumerator()
        {
            return _properties.GetEnumerator();
        }

        public IEnumerable<IProperty> Properties
        {
            get
            {
                return _properties;
            }
        }

        public DatabaseSummaryInfo SummaryInfo
        {
            // Built from the current summary info on every read.
            get { return _dwgPropertySummaryInfo.ToDatabaseSummaryInfo(); }
        }

        /// <summary>
        /// Holds the observers so they stay referenced as long as this collection does.
        /// </summary>
        public List<PropertyObserver<AutoCadProperty>> ObserverList
        {
            get { return _observerList; }
        }

        private object EvaluateInitialValue(object initialValue, IPathAndFileNameHandler pathAndFileNameHandler)
        {
            object result = initialValue;
            try
            {
                // For example, "{PathAndFileNameHandler.X}" reads property X of the handler by
                // reflection. Any other value is returned unchanged.
                if (initialValue != null && initialValue.ToString().StartsWith(PfhTag) && pathAndFileNameHandler != null)
                {
                    // TrimEnd removes every trailing closing brace, not just one.
                    string propertyName = initialValue.ToString().Substring(PfhTag.Length).TrimEnd('}');
                    result = pathAndFileNameHandler.GetType().InvokeMember(propertyName, BindingFlags.GetProperty, null, pathAndFileNameHandler, null);
                }
            }
            catch (Exception ex)
            {
                // If the lookup fails, the unevaluated initial value is returned.
                Log.ErrorFormat("Exception in InventorProperties.EvaluateInitialValue: {0}", ex.Message);
            }
            return result;
        }

        public IProperty AddCustomProperty(string propertyName, object value, TypeCode typeCode, IEnumerable<string> listValues, Predicate<IProperty> pred)
        {
            _properties.Add(new CustomProperty((s, o) => _dwgPropertySummaryInfo.SetCustomProp(s, o), value,
                typeCode, propertyName, listValues, pred, _uIlocalization));
            // This cast requires CustomProperty to be an AutoCadProperty. Changes to the validator
            // or the value re-raise IsValid.
            _observerList.Add(new PropertyObserver<AutoCadProperty>((AutoCadProperty)_properties.Last())
                                        .RegisterHandler(a => a.Validator, PropertyValidChanged)
                                        .RegisterHandler(a => a.Value, PropertyValidChanged));
            return _properties.Last();
        }
        /// <summary>
        /// Adds an autocad system prop to _properties. Used by ViewModel.
        /// </summary>
        /// <param name="systemProperty"></param>
        public void Add(IProperty systemProperty)
        {
            _properties.Add(systemProperty);
        }

        public void RegisterHandlers(Action<IProperty> categoryHandler)
        {
            try
            {
                // The category handler is attached only when a "VDS_Category" entry exists and is
                // an AutoCadProperty. A null Name throws here.
                if (_properties.FirstOrDefault(a => a.Name.Equals("VDS_Category")) is AutoCadProperty categoryProperty)
                {
                    _observerList.Add(new PropertyObserver<AutoCadProperty>(categoryProperty).RegisterHandler(a => a.Value, categoryHandler));
                }
                foreach (IProperty prop in _properties)
                {
                    // Every entry must be an AutoCadProperty. An entry added through Add that is
                    // not one throws, and the exception is only logged, so the properties after it
                    // get no observers.
                    var acadProp = (AutoCadProperty)prop;
                    _observerList.Add(
                        new PropertyObserver<AutoCadProperty>(acadProp)
                         .RegisterHandler(a => a.Value, PropertyValidChanged)
                         .RegisterHandler(a => a.Validator, PropertyValidChanged));
                }

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
