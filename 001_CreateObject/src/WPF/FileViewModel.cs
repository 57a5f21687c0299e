/*
 * This is the data context of the dialog window, wrapped around a property collection. The
 * constructor hooks the "_Category" and "_NumSchm" values: a category change re-runs the dynamic
 * property rules and then re-sorts and refreshes a lazily built collection view, and a scheme
 * change drops the cached numbering view model so the next read rebuilds it from the server.
 * Setting Prop publishes the indexer, the UI strings and the view model itself as runspace
 * variables for the scripts. IsValid is relayed from the collection's own change notifications.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Autodesk.Connectivity.WebServices;
using Common.NumberingScheme;
using Common.Vault;
using Common.Wpf;

namespace CreateObject.WPF
{
    /// <summary>
    /// View model of the folder and custom object dialogs: the properties as the dialog's view
    /// shows them (filtered and ordered per category), their indexer for scripts and views, the
    /// dialog modes and the numbering scheme chosen in "_NumSchm".
    /// </summary>
    public class FileViewModel : PsViewModel
    {
        protected string _name;
        private readonly string _type;
        private readonly IPropertyCollection _properties;
        private readonly IDynamicProperties _dynamicProperties;
        private readonly List<PropertyObserver<IProperty>> _observers = new List<PropertyObserver<IProperty>>();
        private IndexerForwarder<string, IProperty> _prop;
        private ListCollectionView _collectionView;
        private DSNumSchemeCtrlViewModel _numSchemeCtrlViewModel;

        public FileViewModel(string name, string type, IPropertyCollection properties, bool readonlyMode,
            Dictionary<string, string> uiString, IDynamicProperties dynamicProperties)
        {
            _name = name;
            _type = type;
            _properties = properties;
            ReadOnly = readonlyMode;
            UIString = uiString;
            _dynamicProperties = dynamicProperties;

            // Only properties present at construction are hooked. A collection without "_Category"
            // or "_NumSchm" gets no handler for it.
            Observe("_Category", p => OnCategoryChanged());
            Observe("_NumSchm", p =>
            {
                // Clearing the cache and raising the change makes bindings read
                // NumSchemeCtrlViewModel again, which then looks up the newly named scheme.
                _numSchemeCtrlViewModel = null;
                OnPropertyChanged("NumSchemeCtrlViewModel");
            });
            _properties.PropertyChanged += (sender, args) =>
            {
                // IsValid is the only collection change relayed; other notifications from the
                // collection raise nothing here.
                if (args.PropertyName == "IsValid")
                    OnPropertyChanged("IsValid");
            };
        }

        private void Observe(string propertyName, System.Action<IProperty> handler)
        {
            // This takes the first match by Name, so with duplicate names only the first property
            // is observed.
            var property = _properties.Properties.FirstOrDefault(p => p.Name == propertyName);
            if (property != null)
                _observers.Add(new PropertyObserver<IProperty>(property).RegisterHandler(p => p.Value, handler));
        }

        public Dictionary<string, string> UIString { get; }

        public bool ReadOnly { get; }

        public bool IsValid => _properties.IsValid;

        /// <summary>
        /// Scripts and views read the properties by name through $Prop / Prop[...].
        /// </summary>
        public IndexerForwarder<string, IProperty> Prop
        {
            get { return _prop; }
            set
            {
                _prop = value;
                // Without a runspace nothing is published, and this setter does not publish the
                // values later.
                Runspace?.SessionStateProxy.SetVariable("Prop", _prop);
                Runspace?.SessionStateProxy.SetVariable("UIString", UIString);
                Runspace?.SessionStateProxy.SetVariable("ViewModel", this);
            }
        }

        private ListCollectionView CollectionView
        {
            get
            {
                if (_collectionView == null)
                {
                    // The view is built on a copied list taken at the first read, so properties
                    // added to the collection afterwards never appear in it.
                    _collectionView = new ListCollectionView(_properties.Properties.ToList());
                    // Without dynamic properties the view stays unfiltered and lists every
                    // property, special ones included.
                    if (_dynamicProperties != null)
                        _collectionView.Filter = _dynamicProperties.PropertyFilter;
                }
                return _collectionView;
            }
        }

        /// <summary>
        /// The user properties that the chosen category shows, in the order its layout gives.
        /// </summary>
        public IEnumerable<IProperty> CollectionViewFilteredProperties => CollectionView.Cast<IProperty>().ToList();

        /// <summary>
        /// This is an alias of the filtered list. Each read builds a new list, and
        /// OnCategoryChanged notifies both names so either binding refreshes.
        /// </summary>
        public IEnumerable<IProperty> DynamicProperties => CollectionViewFilteredProperties;

        private void OnCategoryChanged()
        {
            if (_dynamicProperties == null)
                return;
            // First is used rather than FirstOrDefault because this handler is registered only
            // when "_Category" exists. A value that is not a string is passed as null.
            _dynamicProperties.Execute(_properties.Properties.First(p => p.Name == "_Category").Value as string, _type);
            // Execute runs first, so the sort obtained here and the filter reapplied by Refresh
            // both see the newly chosen category.
            CollectionView.CustomSort = _dynamicProperties.GetCustomSort();
            CollectionView.Refresh();
            OnPropertyChanged("DynamicProperties");
            OnPropertyChanged("CollectionViewFilteredProperties");
        }

        /// <summary>
        /// The fields of the numbering scheme named by "_NumSchm", for the user to fill in; null
        /// when no scheme of that name exists.
        /// </summary>
        public DSNumSchemeCtrlViewModel NumSchemeCtrlViewModel
        {
            get
            {
                // The name is read on every access, so it follows the current "_NumSchm" value. A
                // missing property or a value that is not a string gives no view model.
                var schemeName = _properties.Properties.FirstOrDefault(p => p.Name == "_NumSchm")?.Value as string;
                // The view model is cached after a successful lookup until the "_NumSchm" handler
                // clears it. A failed lookup is retried on each read.
                if (_numSchemeCtrlViewModel == null && !string.IsNullOrEmpty(schemeName))
                {
                    // Only activated schemes are searched, by exact name. A failed server call
                    // gives null, so the property stays null.
                    var scheme = VaultServices.Instance.TryGetNumberingSchemesByType(NumSchmType.Activated, out _)?
                        .FirstOrDefault(s => s.Name == schemeName);
                    if (scheme != null)
                    {
                        _numSchemeCtrlViewModel = new DSNumSchemeCtrlViewModel { NumberingSchemeId = scheme.SchmID };
                        foreach (var schemeField in new NumSchmService().GetNumSchmFields(scheme))
                            _numSchemeCtrlViewModel.NumSchmFields.Add(schemeField);
                    }
                }
                return _numSchemeCtrlViewModel;
            }
        }

        /// <summary>
        /// These are virtual so that another dialog's view model can report a different mode. The
        /// defaults describe editing an existing entity.
        /// </summary>
        public virtual bool CreateMode { get { return false; } }
        public virtual bool NotCreateMode { get { return true; } }
        public virtual bool EditMode { get { return true; } }
        public virtual bool NotEditMode { get { return false; } }
        public virtual bool IsEditDialog { get { return true; } }
        public virtual bool IsNewEntryDialog { get { return false; } }
    }
}
