/*
 * Builds an editable, validated collection of a document's file properties for a dialog, and
 * writes them back on save. The constructor wraps each property of each property set, skipping
 * expression-driven ones. It then adds new custom properties for defined names the document lacks
 * and, in copy mode, overwrites values with copy expressions. Initial and copy values are strings
 * whose {Prop[..].Value}, {PathAndFileNameHandler..} and {UIString[..]} tags are resolved against
 * properties already collected, the path handler and the localization table, so the order of these
 * steps matters. Observers raise a change of IsValid whenever a property's value or validator
 * changes, and Save hands each entry to its own Save.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using dataStandard.UI.ViewModel;
using System.ComponentModel;
using dataStandard.UI;
using System.Collections;
using System.Data;
using System.Reflection;
using dataStandard.UI.Localization;
using dataStandard.Interfaces.Interfaces;


namespace dataStandard.InvAddIn
{
    /// <summary>
    /// Exposes the collected properties through IPropertyCollection and raises PropertyChanged for
    /// "IsValid" so a bound dialog can enable or disable saving.
    /// </summary>
    class InventorProperties : ViewModelBase, IPropertyCollection, INotifyPropertyChanged 
    {
        private readonly IPropertyDefinitionInformation _propDefs;
        private readonly IPathAndFileNameHandler _pathAndFileNameHandler;
        private Inventor.PropertySets _propertySets;
        private readonly Inventor.PropertySet _customPropSet;
        private readonly IUIlocalization _uIlocalization;
        /// <summary>
        /// Names already taken by a document property or already handled from the definitions,
        /// compared case-insensitively; it decides which defined properties still need to be
        /// created.
        /// </summary>
        private HashSet<string> listPropNames;

        private const string MATERIAL_PROPERTY = "Material";
        /// <summary>
        /// Prefixes recognised by EvaluateInitialValue at the start of a {...} tag inside an
        /// initial or copy value string.
        /// </summary>
        private const string PropTag = "{Prop";
        private const string PfhTag = "{PathAndFileNameHandler.";
        private const string UIStringTag = "{UIString";

        /// <summary>
        /// Passes no definitions, path handler or localization, so
        /// CreateCustomPropertiesForNotExistingProperties returns early and no custom properties
        /// are created.
        /// </summary>
        public InventorProperties(Inventor._Document document)
            : this(document, null, null, null, false, false)
        {
        }
        public InventorProperties(Inventor._Document document, bool bEditMode)
            : this(document, null, null, null, bEditMode, false)
        {
        }

        /// <summary>
        /// Every wrapped document property, new custom property and added system property, in
        /// insertion order; Save, IsValid and the enumerators all walk this list.
        /// </summary>
        ObservableCollection<IProperty> _properties = new ObservableCollection<IProperty>();
        /// <summary>
        /// Observers created by AddCustomProperty and RegisterHandlers; each call adds new entries
        /// and nothing removes them.
        /// </summary>
        readonly List<PropertyObserver<InventorProperty>> _observerList = new List<PropertyObserver<InventorProperty>>();
        /// <summary>
        /// Names of document properties whose Expression starts with "=", collected during
        /// construction; AddCustomProperty refuses these names with a case-sensitive match.
        /// </summary>
        private List<string> _ignoredProperties = new List<string>();

        /// <summary>
        /// Runs three steps in a fixed order: wrap existing properties, create missing defined
        /// ones, then apply copy values, because tag evaluation in the later steps can only see
        /// properties added by the earlier ones.
        /// </summary>
        public InventorProperties(Inventor._Document document, IPropertyDefinitionInformation propDefs,
            IPathAndFileNameHandler pathAndFileNameHandler, IUIlocalization uIlocalization,
            bool bEditMode, bool bCopyMode)
        {
            _propDefs = propDefs;
            _pathAndFileNameHandler = pathAndFileNameHandler;
            // The fields above are assigned before this check, but an exception here means no
            // instance is returned.
            if (document == null) throw new System.ArgumentNullException("document");
            _uIlocalization = uIlocalization;
           
            _propertySets = document.FilePropertySets;
            listPropNames = new HashSet<string>(StringComparer.InvariantCultureIgnoreCase);

            if (_propertySets != null)
            {
                // The set found under this id becomes the target for every property created by
                // InventorNewCustomProperty in this class.
                _customPropSet = _propertySets[@"{D5CDD505-2E9C-101B-9397-08002B2CF9AE}"];
                foreach (Inventor.PropertySet ps in _propertySets)
                {
                    InitInventorProperties(document, propDefs, pathAndFileNameHandler, bEditMode, bCopyMode, ps);
                }
            }
            // Runs even when no property sets exist, but returns without adding anything if
            // definitions, path handler or the custom set are missing.
            CreateCustomPropertiesForNotExistingProperties(propDefs, pathAndFileNameHandler);

            // In copy mode the copy expressions overwrite values already set by the two steps
            // above.
            if (bCopyMode)
            {
                InitializeCopyValues(propDefs, pathAndFileNameHandler);
            }
        }

        /// <summary>
        /// Ignores which property changed; it only tells listeners to re-read IsValid.
        /// </summary>
        void PropertyValidChanged(InventorProperty inventorProperty)
        {
            OnPropertyChanged("IsValid");
        }

        /// <summary>
        /// Saves in collection order; a null entry is logged with its 1-based position and skipped,
        /// so the remaining properties are still saved.
        /// </summary>
        public void Save()
        {
            var count = 0;
            foreach (var inventorProp in _properties)
            {
                ++count;
                if (inventorProp != null)
                {
                    log.Debug(count + " - InventorProperties.Save: " + (inventorProp.Name ?? "NameIsNull") + "=" + ((inventorProp.Value ?? string.Empty)?.ToString()));
                    inventorProp.Save();
                }
                else
                {
                    log.Error(count + " - InventorProperties.Save: prop is null");
                }
            }
        }

        /// <summary>
        /// Returns false at the first property whose IDataErrorInfo error for "Value" is not blank,
        /// and true for an empty collection.
        /// </summary>
        public bool IsValid
        {
            get
            {
                foreach (var property in _properties)
                {
                    if (!String.IsNullOrWhiteSpace(((IDataErrorInfo)property)["Value"]))
                    {
                        log.InfoFormat(
                            "The property {0}={1} is not valid, therefore the save button will be inactive.", property.Name,
                            (property.Value ?? string.Empty).ToString());
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Enumerates the live collection, so properties added later are included.
        /// </summary>
        public IEnumerator<IProperty> GetEnumerator()
        {
            return _properties.Cast<IProperty>().GetEnumerator();
        }
        public IEnumerable<IProperty> Properties { get { return _properties.Cast<IProperty>();} }
        
        public List<PropertyObserver<InventorProperty>> ObserverList
        {
            get
            {
                return _observerList;
            }
        }

        /// <summary>
        /// Adds a MyViewSytemProperty with an empty value and no list values, which gets no
        /// validity observer.
        /// </summary>
        public void Add(string propertyName)
        {
            _properties.Add(new MyViewSytemProperty(propertyName, string.Empty, new List<string>(), null, null));
        }
        
        /// <summary>
        /// Returns null without adding anything when the name belongs to an expression-driven
        /// document property; otherwise the new property is written to the custom set and observed
        /// for validity.
        /// </summary>
        public IProperty AddCustomProperty(string propertyName, object value, TypeCode typeCode, IEnumerable<string> listValues, Predicate<IProperty> pred)
        {
            if (_ignoredProperties.Contains(propertyName))
            {
                log.ErrorFormat("Property: {0} cannot be added. It is ignored because it contains expressions.", propertyName);
                return null;
            }

            // The predicate is passed through as the property's validation rule; null means no
            // rule.
            var newProp = new InventorNewCustomProperty(propertyName, value, typeCode, listValues, _customPropSet, pred, _uIlocalization);
            _properties.Add(newProp);

            //Needed to enable/disable the save button in the UserDialog
            _observerList.Add(new PropertyObserver<InventorProperty>(newProp)
                .RegisterHandler(n => n.Validator, PropertyValidChanged)
                .RegisterHandler(n => n.Value, PropertyValidChanged));

            return newProp;
        }

        /// <summary>
        /// The property is added as given, without an observer, so its changes do not raise
        /// IsValid.
        /// </summary>
        public void Add(IProperty sysProperty)
        {
            _properties.Add(sysProperty);
        }

        /// <summary>
        /// Replaces {...} tags in a string one at a time and returns the result; non-string values
        /// pass through unchanged. For example "{Prop[Title].Value}" becomes the current value of
        /// the collected property named Title. Expects a non-null value.
        /// </summary>
        private object EvaluateInitialValue(object initialValue, IPathAndFileNameHandler pathAndFileNameHandler)
        {
            if (initialValue.GetType() != typeof(string))
            {
                return initialValue;
            }

            string result = initialValue.ToString();

            try
            {
                // Only the first '{' and the first '}' are paired, so nested tags are not resolved
                // inside out.
                int posLeft = result.IndexOf('{');
                int posRight = result.IndexOf('}');
                string prevString = null; 
                // Stops when no complete tag remains or when a pass leaves the string unchanged,
                // which keeps a replacement that reproduces its own tag from looping.
                while (posLeft != -1 && posRight != -1 && posRight > posLeft && prevString != result)
                {
                    prevString = result;

                    string repl = null;
                    string parsedString = result.Substring(posLeft, posRight - posLeft+1);

                    if (parsedString.StartsWith(PropTag))
                    {
                        string propertyName = null;
                        string memberName = null;
                        string tagBody = parsedString.Substring(PropTag.Length).TrimEnd('}');
                        // For "{Prop[Title].Value}" the body is "[Title].Value": the last ']' is
                        // at index 6, giving the name "Title" and the member "Value".
                        if (tagBody.StartsWith("["))       // name in brackets at front
                        {
                            int index;
                            if ((index = tagBody.LastIndexOf("]")) != -1)      // find tag at the end
                            {
                                propertyName = tagBody.Substring(1, index - 1);
                                tagBody = tagBody.Substring(propertyName.Length + 2);
                                if (tagBody.StartsWith("."))
                                {
                                    memberName = tagBody.Substring(1);
                                }
                            }
                        }
                        // Only the ".Value" member is supported, and the name is matched exactly
                        // against properties already in the collection.
                        if (propertyName != null && memberName == "Value")
                        {
                            IProperty param = _properties.FirstOrDefault(p => p.Name == propertyName);
                            if (param != null)
                            {
                                repl = param.Value.ToString();
                            }
                        }
                    }
                    else if (parsedString.StartsWith(PfhTag))
                    {
                        // The text after "{PathAndFileNameHandler." is read as a property name on
                        // the handler's runtime type via reflection; an unknown name throws and
                        // ends substitution through the catch below.
                        string memberName = parsedString.Substring(PfhTag.Length).TrimEnd('}');
                        repl = pathAndFileNameHandler.GetType().InvokeMember(memberName, BindingFlags.GetProperty, null, pathAndFileNameHandler, null).ToString();
                    }
                    else if (parsedString.StartsWith(UIStringTag))
                    {
                        int indexOf;
                        string uiStringKey = null;
                        string tagBody = parsedString.Substring(UIStringTag.Length).TrimEnd('}');
                        if (tagBody.StartsWith("["))       // name in brackets at front
                        {
                            if ((indexOf = tagBody.LastIndexOf("]")) != -1)      // find tag at the end
                            {
                                uiStringKey = tagBody.Substring(1, indexOf - 1);
                                // An unknown key, or no localization, leaves repl null, so the tag
                                // is cut off like any unresolved tag.
                                if (_uIlocalization != null && _uIlocalization.UIString.ContainsKey(uiStringKey))
                                {
                                    repl = _uIlocalization.UIString[uiStringKey];
                                }
                            }
                        }
                    }

                    // An unresolved or empty tag removes everything from its '{' to the end, so
                    // "A-{Unknown}-B" becomes "A-".
                    result = !string.IsNullOrEmpty(repl) ? 
                        result.Replace(parsedString, repl) :  // there was a replacement
                        result.Remove(posLeft);               // no replacement: delete to avoid loop
                    // Positions are searched again from the start, so braces brought in by a
                    // replacement are evaluated in later passes.
                    posLeft = result.IndexOf('{');
                    posRight = result.IndexOf('}');
                }
            }
            catch (System.Exception ex)
            {
                // On an exception the string is returned as far as substitution had progressed.
                log.ErrorFormat("Exception in InventorProperties.EvaluateInitialValue: {0}", ex.Message);
            }
            return result;
        }

        /// <summary>
        /// Creates a new custom property for each defined name not already present whose initial
        /// value is set, then makes sure VDS_Category and VDS_NumSchm exist with empty values.
        /// </summary>
        private void CreateCustomPropertiesForNotExistingProperties(IPropertyDefinitionInformation propDefs, IPathAndFileNameHandler pathAndFileNameHandler)
        {
            log.Info("FilePropertySets : " + _customPropSet?.DisplayName);

            // Without definitions, a path handler or the custom set nothing is created, not even
            // the two fallback properties below.
            if (propDefs == null || pathAndFileNameHandler == null || _customPropSet == null)
                return ;

            foreach (var kvp in propDefs.Definitions)
            {
                string propName = kvp.Key;
                IPropertyDefinition propDef = kvp.Value;

                // Definitions are handled in their enumeration order, so a {Prop[..]} tag can only
                // refer to document properties or definitions created earlier in this loop.
                if (!listPropNames.Contains(propName))
                {
                    //Initialwert berechnen
                    object initialValue = propDef.InitialValueForNewProperty;
                    // A definition without an initial value creates no property, yet its name is
                    // still marked below, so the fallback blocks also skip that name.
                    if (initialValue != null)
                    {
                        initialValue = EvaluateInitialValue(initialValue, pathAndFileNameHandler);

                        var inventorProp = new InventorNewCustomProperty(propName, initialValue ?? string.Empty,
                            propDef.TypeCode, propDef.ListValues, _customPropSet,
                            (propDef.RequiresValue != null) ? a => propDef.Validate(a.Value) : (Predicate<IProperty>)null,
                            _uIlocalization);

                        _properties.Add(inventorProp);
                        log.InfoFormat("Inventor property \"{0}={1}\"", inventorProp.Name, (inventorProp.Value ?? string.Empty).ToString());
                    }
                    listPropNames.Add(propName);
                }
            }
            // VDS_Category will be needed for material assignment and numbering -> create empty property 
            if (!listPropNames.Contains("VDS_Category"))
            {
                // Added without an observer here; RegisterHandlers later attaches one to this
                // property.
                var inventorProp = new InventorNewCustomProperty("VDS_Category", string.Empty, TypeCode.String, null, _customPropSet, null, _uIlocalization);
                _properties.Add(inventorProp);
                listPropNames.Add("VDS_Category");
            }
            // VDS_NumSchm will be needed for numbering -> create empty property 
            if (!listPropNames.Contains("VDS_NumSchm"))
            {
                var inventorProp = new InventorNewCustomProperty("VDS_NumSchm", string.Empty, TypeCode.String, null, _customPropSet, null, _uIlocalization);
                _properties.Add(inventorProp);
                listPropNames.Add("VDS_NumSchm");
            }
        }


        /// <summary>
        /// Expression-driven properties, whose Expression starts with "=", are left out and
        /// remembered so they cannot be re-added as custom properties.
        /// </summary>
        private void InitInventorProperties(Inventor._Document document, IPropertyDefinitionInformation propDefs,
            IPathAndFileNameHandler pathAndFileNameHandler, bool bEditMode, bool bCopyMode, Inventor.PropertySet propertySet)
        {
            log.Info("FilePropertySets : " + propertySet.DisplayName);

            foreach (Inventor.Property prop in propertySet)
            {
                if (!string.IsNullOrEmpty(prop.Expression) && prop.Expression.StartsWith("="))
                {
                    log.InfoFormat("Prop {0} with value {1} ignored due to having expression: {2}", prop.DisplayName, prop.Value, prop.Expression);
                    _ignoredProperties.Add(prop.Name);
                    continue;
                }

                InitInventorProperty(document, propDefs, pathAndFileNameHandler, bEditMode, bCopyMode, prop);

            }
        }
        /// <summary>
        /// Wraps one document property and records its name; a part document's Material property
        /// gets a material wrapper, every other property an InventorProperty with the matching
        /// definition's list values and validation.
        /// </summary>
        private void InitInventorProperty(Inventor._Document document, IPropertyDefinitionInformation propDefs,
            IPathAndFileNameHandler pathAndFileNameHandler, bool bEditMode, bool bCopyMode, Inventor.Property prop)
        {
            log.InfoFormat("Inventor property \"{0}={1}\"", prop.Name, (prop.Value ?? string.Empty).ToString());

            IPropertyDefinition propDef = null;
            InventorProperty insertProp;
            // The material branch never looks up a definition, so propDef stays null and no
            // initial value is applied to it.
            if (prop.Name.Equals(MATERIAL_PROPERTY) && document.DocumentType == Inventor.DocumentTypeEnum.kPartDocumentObject)
            {
                insertProp = new InventorMaterialProperty(document, prop, prop.Value, null, _uIlocalization);
            }
            else
            {
                if (IsPropertyDefined(propDefs, prop))
                {
                    propDef = propDefs.Definitions[(prop.Name)];
                }

                if (propDef != null)
                {
                    insertProp = new InventorProperty(prop, prop.Value, propDef.ListValues,
                        (propDef.RequiresValue != null) ? a => propDef.Validate(a.Value) :(System.Predicate<IProperty>)null, _uIlocalization, TypeCode.Empty);
                }
                else
                {
                    insertProp = new InventorProperty(prop, prop.Value, Enumerable.Empty<string>(), null, _uIlocalization, TypeCode.Empty);
                }
                //Falscher Inhalt (Dokumentdatum) wenn Benutzer DocNumber einfügt -> löschen                
                if (prop.Name.Equals("DocNumber") && !bEditMode)
                {
                    insertProp.Value = null;
                }
            }

            // initialize property to the value defined in standard and NOT for saved properties 
            if(!bEditMode && propDef != null && propDef.InitialValue != null)
            {
                // Applied only outside edit mode, so existing saved documents keep their stored
                // values.
                insertProp.Value = EvaluateInitialValue(propDef.InitialValueForNewProperty, pathAndFileNameHandler);
            }

            // A date property holding this fixed date is shown as empty but stays typed as
            // DateTime.
            if (prop.Value is DateTime && object.Equals(insertProp.Value, new System.DateTime(1601, 1, 1)))
            {
                insertProp.Value = null;
                insertProp.Typ = TypeCode.DateTime;
            }

            // Duplicate names from different property sets are each added to the collection, while
            // the name set keeps one entry.
            _properties.Add(insertProp);
            listPropNames.Add(prop.Name);
        }

        /// <summary>
        /// For each definition with a copy value, sets the same-named property already in the
        /// collection to the evaluated copy expression.
        /// </summary>
        private void InitializeCopyValues(IPropertyDefinitionInformation propDefs, IPathAndFileNameHandler pathAndFileNameHandler)
        {
            log.Info("Initialize property values for copy ...");
            try
            {
                foreach (KeyValuePair<string, IPropertyDefinition> propDefKvp in propDefs.Definitions)
                {
                    // Definitions without a copy value leave the property's current value
                    // untouched.
                    if (propDefKvp.Value.InitialCopyValue != null)
                    {
                        IProperty prop = _properties.FirstOrDefault(p => p.Name == propDefKvp.Key);
                        if (prop != null)
                        {
                            prop.Value = EvaluateInitialValue(propDefKvp.Value.InitialValueForCopyProperty, pathAndFileNameHandler); ;
                            log.InfoFormat("Set value for '{0}': {1} (Expression: {2})", 
                                propDefKvp.Key, prop.Value, propDefKvp.Value.InitialValueForCopyProperty);
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                // An exception, including one from null definitions, stops the remaining
                // definitions; values already set stay as they are.
                log.ErrorFormat("Error initialzing property values for copy: {0}", ex.Message);
                return;
            }
            log.Info("Initialize property values for copy. Done!");
        }

        /// <summary>
        /// False when no definitions were supplied, so such properties are wrapped without list
        /// values or validation.
        /// </summary>
        private bool IsPropertyDefined(IPropertyDefinitionInformation propDefs, Inventor.Property prop)
        {
            return propDefs != null && propDefs.Definitions.ContainsKey(prop.Name);
        }

        /// <summary>
        /// Call after construction: it observes VDS_Category with the given handler and every
        /// collected property for validity. Each call adds another set of observers.
        /// </summary>
        public void RegisterHandlers(System.Action<IProperty> categoryHandler)
        {
            try
            {
                //Wenn sich die Kategorie ändert _properties (Material und Sachmerkmalsleiste) neu eingelesen werden sollen -> eigener EventHandler
                var categoryProp = _properties.FirstOrDefault(a => a.Name.Equals("VDS_Category")) as InventorProperty;
                // The handler is attached only when a property named exactly VDS_Category exists
                // in the collection and is an InventorProperty.
                if (categoryProp != null)
                {
                    _observerList.Add(new PropertyObserver<InventorProperty>(categoryProp)
                        .RegisterHandler(n => n.Value, categoryHandler));
                }

                //Needed to enable/disable the save button in the UserDialog
                foreach (var property in _properties)
                {
                    // Any exception here, such as a failed cast, is logged and ends the loop, so
                    // later properties get no observer.
                    var prop = (InventorProperty)property;
                    _observerList.Add(new PropertyObserver<InventorProperty>(prop)
                        .RegisterHandler(n => n.Value, PropertyValidChanged)
                        .RegisterHandler(n => n.Validator, PropertyValidChanged));
                }
            }
            catch (Exception ex)
            {
                log.Error(ex);
            }
        }

        /// <summary>
        /// The logger is named after this class, found through reflection on the static
        /// initializer.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
