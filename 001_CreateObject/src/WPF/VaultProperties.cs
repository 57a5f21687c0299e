using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Autodesk.Connectivity.WebServices;
using Common;
using Common.Localization;
using Common.Wpf;
using log4net;

namespace CreateObject.WPF
{
    /// <summary>
    /// Class VaultProperties.
    /// Implements the <see cref="Common.Wpf.ViewModelBase" />
    /// Implements the <see cref="CreateObject.WPF.IPropertyCollection" />
    /// Implements the <see cref="System.ComponentModel.INotifyPropertyChanged" />
    /// </summary>
    /// <seealso cref="Common.Wpf.ViewModelBase" />
    /// <seealso cref="CreateObject.WPF.IPropertyCollection" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public class VaultProperties : ViewModelBase, IPropertyCollection, INotifyPropertyChanged
    {
        private readonly IEnumerable<PropInst> _propInsts;

        private readonly IEnumerable<CatCfg> _catCfgs;
        private HashSet<string> listPropNames;

        private IEnumerable<PropDefInfo> _propDefInfos;

        private readonly List<PropertyObserver<IProperty>> _observerList = new List<PropertyObserver<IProperty>>();

        /// <summary>
        /// Initializes a new instance of the <see cref="VaultProperties"/> class.
        /// </summary>
        /// <param name="propDefInfos">The property definition infos.</param>
        /// <param name="propInsts">The prop insts.</param>
        /// <param name="specialProperties">The special properties.</param>
        /// <param name="catCfgs">Sheet Formats.</param>
        public VaultProperties(
            IEnumerable<PropDefInfo> propDefInfos,
            IEnumerable<PropInst> propInsts,
            IEnumerable<IProperty> specialProperties, IEnumerable<CatCfg> catCfgs)
        {
            _propDefInfos = propDefInfos;
            _propInsts = propInsts;
            _catCfgs = catCfgs;

            // ToDictionary throws on two definitions with the same id, and the lookups below throw
            // if a PropInst refers to a definition not in propDefInfos. If either collection is
            // null, no vault properties are built and only the special ones are added.
            var propDefInfosDictionary = _propDefInfos?.ToDictionary(a => a.PropDef.Id);
            if (_propInsts != null && propDefInfosDictionary != null)
            {
                foreach (var propInst in _propInsts)
                {
                    _properties.Add(new Property(propInst, propDefInfosDictionary[propInst.PropDefId],
                        DataStandardLocalization.Instance.UIString.TryGetUiString(
                            propDefInfosDictionary[propInst.PropDefId].PropDef.SysName))
                    {
                        CatCfgs = GetCatCfgs(propInst.PropDefId)
                    });
                }
            }

            // ReSharper disable once PossibleMultipleEnumeration
            if (specialProperties != null) specialProperties.ToList().ForEach(_properties.Add);
        }

        private void PropertyValidChanged(IProperty property)
        {
            OnPropertyChanged("IsValid");
        }

        /// <summary>
        /// Saves the changes into list.
        /// </summary>
        public void Save()
        {
        }

        /// <summary>
        /// Gets the or create property.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>IProperty.</returns>
        public IProperty GetOrCreateProperty(string key)
        {
            // Matches on the translated key, and a new property takes the translated key as its
            // name. Properties added here after RegisterHandlers has run get no observer, so their
            // changes do not raise IsValid.
            if (!(_properties.FirstOrDefault(prop => prop.Name == key.Translate()) is IProperty propFoundedInList))
            {
                propFoundedInList = new SpecialProperty(key.Translate(), null, null, null);
                Add(propFoundedInList);
                log.InfoFormat("Added property '{0}' by user.", key);
            }

            return propFoundedInList;
        }

        /// <summary>
        /// Indicates whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid
        {
            get
            {
                foreach (var property in _properties)
                {
                    // A non-blank result from the "Value" indexer counts as an error; the first
                    // such property ends the check and disables saving.
                    if (!string.IsNullOrWhiteSpace(property["Value"]))
                    {
                        log.InfoFormat("The property {0}={1} is not valid, therefore the save button will be inactive.",
                            property.Name, property.Value ?? String.Empty);
                        return false;
                    }
                }

                return true;
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<IProperty> GetEnumerator()
        {
            return _properties.Cast<IProperty>().GetEnumerator();
        }

        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        public IEnumerable<IProperty> Properties
        {
            get => _properties;
            // The cast throws InvalidCastException for any sequence that is not a List<IProperty>.
            set => _properties = (List<IProperty>) value;
        }

        private List<IProperty> _properties = new List<IProperty>();


        /// <summary>
        /// Gets the observer list.
        /// </summary>
        /// <value>The observer list.</value>
        public List<PropertyObserver<IProperty>> ObserverList
        {
            get => _observerList;
        }

        /// <summary>
        /// Adds the specified sysProperty.
        /// </summary>
        /// <param name="sysProperty">The sys property.</param>
        public void Add(IProperty sysProperty)
        {
            _properties.Add(sysProperty);
        }

        /// <summary>
        /// Sets CatId on every property, the category property included, to the id of the Cat whose
        /// Name equals the selected value. CatId becomes null when the list is empty or nothing
        /// matches. SingleOrDefault throws if two categories share that name.
        /// </summary>
        private void CategoryHandler(IProperty catProperty)
        {
            if (catProperty != null)
            {
                foreach (var property in _properties)
                {
                    var count = catProperty.ListValues.Count();
                    long? catId = null;
                    if (count == 0)
                    {
                        property.CatId = catId;
                        continue;
                    }

                    if (catProperty.ListValues.Cast<Cat>().SingleOrDefault(a => a.Name.Equals(catProperty.Value)) is
                        Cat cat)
                    {
                        catId = cat.Id;
                    }

                    property.CatId = catId;
                }
            }
        }


        /// <summary>
        /// Registers the handlers.
        /// </summary>
        /// <param name="categoryHandler">The category handler.</param>
        public void RegisterHandlers(Action<IProperty> categoryHandler = null)
        {
            try
            {
                // The category observer is added first and only when a property named "_Category"
                // exists.
                var categoryProperty = _properties.FirstOrDefault(a => a.Name.Equals("_Category"));
                if (categoryProperty != null)
                    _observerList.Add(new PropertyObserver<IProperty>(categoryProperty).RegisterHandler(a => a.Value,
                        CategoryHandler));
                // Every property, the category one too, raises IsValid when its Value changes. The
                // observers are held in _observerList for the lifetime of this instance.
                foreach (var property in _properties)
                    _observerList.Add(new PropertyObserver<IProperty>(property).RegisterHandler(
                        p => p.Value, PropertyValidChanged));
            }
            catch (Exception e)
            {
                // Errors are logged and swallowed, so a failure can leave only part of the
                // handlers registered.
                log.Error(e);
            }
        }


        /// <summary>
        /// Returns the category configurations whose behavior list holds an id equal to propId. It
        /// is empty, never null, when no configurations were given.
        /// </summary>
        private IEnumerable<CatCfg> GetCatCfgs(long propId)
        {
            var list = new List<CatCfg>();
            
            if (_catCfgs == null) return list;

            foreach (CatCfg catCfg in _catCfgs)
            {
                if (catCfg != null)
                {
                    // An empty BhvCfgArray throws IndexOutOfRangeException here.
                    BhvCfg behaviorCfg = catCfg.BhvCfgArray[0];//BhvCfgArray always return 1 element
                    if (behaviorCfg != null)
                    {
                        Bhv[] bhvsInsts = behaviorCfg.BhvArray;
                        if (bhvsInsts != null)
                        {
                            if (bhvsInsts.Any(b => b.Id == propId)) list.Add(catCfg);
                        }
                    }
                }
            }
          
            return list;
        }

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);
    }
}
