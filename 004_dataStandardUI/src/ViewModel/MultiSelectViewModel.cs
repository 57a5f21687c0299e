/*
 * Keeps one active selection of documents shared by several registered ListBoxes. When one list's
 * selection changes, its selected documents become the active selection and the other lists are
 * unselected. The properties of the selected documents are then merged by name into MultiProperty
 * objects, and observers raise a full refresh whenever a merged value changes. The merged
 * properties and the UI strings are published to the PowerShell runspace as Prop and UIString.
 * Derived classes decide which kind of document starts selected, and CleanUp clears the runspace
 * variables and drops observers and list registrations.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Management.Automation.Runspaces;
using System.Reflection;
using dataStandard.Interfaces.Interfaces;
using log4net;
using System.Windows.Controls;

namespace dataStandard.UI.ViewModel
{
    public abstract class MultiSelectViewModel : PsViewModel, IMultiSelectViewModel
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A HashSet, so a list registered more than once is still unselected only once per change.
        /// </summary>
        private readonly HashSet<ListBox> _registeredListBoxControls = new HashSet<ListBox>();
        private Dictionary<string, string> _uiString;
        private readonly IVaultServices _vaultService;

        protected readonly IList<IDocumentInformation> _documentInfo;
        protected readonly ObservableCollection<IDocumentInformation> _selectedElements = new ObservableCollection<IDocumentInformation>();
        protected List<MultiProperty> _properties;

        /// <summary>
        /// True while other lists are being unselected, so the SelectionChanged events that
        /// UnselectAll raises return early instead of replacing the active selection with an empty
        /// one.
        /// </summary>
        private bool _inUpdating;
        private IndexerForwarder<string, IProperty> _propIndexerForwarder;
        private readonly List<PropertyObserver<IMultiProperty>> _propertyObservers = new List<PropertyObserver<IMultiProperty>>();
        private readonly DummyPathAndFilenameHandler _dummyPathAndFilenameHandler = new DummyPathAndFilenameHandler();

        public MultiSelectViewModel(IList<IDocumentInformation> documentInfo,
                                      Dictionary<string, string> uiString,
                                      IVaultServices vaultService)
        {
            _documentInfo = documentInfo;
            _uiString = uiString;
            _vaultService = vaultService;

            // Set in the constructor so scripts can read UIString before any selection exists.
            Runspace.SessionStateProxy.SetVariable("UIString", _uiString);
        }

        public ObservableCollection<IDocumentInformation> SelectedElements => _selectedElements;

        public void RegisterSharedSelection(ListBox list)
        {
            _registeredListBoxControls.Add(list);
        }

        public void SharedSelectionChanged( ListBox list)
        {
            if (null == list) return;
            if (_inUpdating) return;

            // The order matters: the selection is read from the list before the other lists are
            // cleared, properties are merged from that selection, and observers are rebuilt
            // because UpdateMultiProperties replaced every MultiProperty object. Raising
            // PropertyChanged with an empty name tells WPF that every property may have changed.
            UpdateSelectedItems( list);
            ClearOtherControls(list);
            UpdateMultiProperties();
            UpdatePropertyObservers();
            OnPropertyChanged(string.Empty);
        }

        private void UpdatePropertyObservers()
        {
            // The old observers watch MultiProperty objects that have just been replaced, so they
            // are dropped before observers are created for the current list.
            _propertyObservers.Clear();
            _properties.ForEach(a =>
            {
                _propertyObservers.Add(new PropertyObserver<IMultiProperty>(a)
                                        .RegisterHandler(b => b.Value, _ => OnMultiPropertyValueChanged()));
            });
        }


        private void OnMultiPropertyValueChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        public string GetInitialSelectionType()
        {
            return DoGetInitialSelectionType();
        }

        protected abstract string DoGetInitialSelectionType();

        protected void UpdateMultiProperties()
        {
            try
            {
                // Keys ignore case, so "Title" on one document and "TITLE" on another share one
                // list. For example, document A with Title and Description plus document B with
                // Title give two MultiProperty objects: Title with 2 entries and Description with
                // 1.
                var collector = new Dictionary<string, List<IProperty>>(StringComparer.InvariantCultureIgnoreCase);
                foreach (var element in _selectedElements)
                {
                    foreach (var prop in element.Properties)
                    {
                        if (!collector.ContainsKey(prop.Name))
                            collector[prop.Name] = new List<IProperty>();
                        collector[prop.Name].Add(prop);
                    }
                }

                _properties = collector.Values.Select(a => new MultiProperty(a, _uiString)).ToList();
                // The lookup also ignores case and returns null when no merged property has that
                // name.
                _propIndexerForwarder = new IndexerForwarder<string, IProperty>(key => _properties.FirstOrDefault(prop => prop.Name.Equals(key, StringComparison.InvariantCultureIgnoreCase)), null);
                Runspace.SessionStateProxy.SetVariable("Prop", _propIndexerForwarder);
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so a failure before the assignments
                // leaves the previous merged properties and Prop in place.
                log.Error("Exception while updating properties", e);
            }
        }

        private void UpdateSelectedItems( ListBox control)
        {
            _selectedElements.Clear();
            // Only items that implement IDocumentInformation are kept, and other items in the list
            // are skipped.
            foreach (var element in control.SelectedItems)
            {
                if (element is IDocumentInformation item)
                    _selectedElements.Add(item);
            }
        }

        private void ClearOtherControls(ListBox control)
        {
            try
            {
                _inUpdating = true;
                // The finally block resets the flag even if UnselectAll throws, so later selection
                // changes are not ignored forever.
                foreach (var list in _registeredListBoxControls.Where(a => a != control)) list.UnselectAll();
            }
            finally
            {
                _inUpdating = false;
            }
        }

        internal override void CleanUp()
        {
            base.CleanUp();
            // The variables are set to null so the runspace no longer refers to this dialog's
            // objects once it is cleaned up.
            Runspace.SessionStateProxy.SetVariable("MyViewWindow", null);
            Runspace.SessionStateProxy.SetVariable("dsWindow", null);
            Runspace.SessionStateProxy.SetVariable("Prop", null);
            Runspace.SessionStateProxy.SetVariable("UIString", null);
            Runspace.SessionStateProxy.SetVariable("Application", null);
            Runspace.SessionStateProxy.SetVariable("Document", null);

            _propertyObservers.Clear();
            _registeredListBoxControls.Clear();
        }

        internal override void ExecutePostCloseDialogFunction(object obj = null)
        {
            // Any other argument, null included, leaves the selection and properties unchanged.
            if (!(obj is IDocumentInformation element))
                return;

            // The selection is narrowed to the element passed in, and its properties are merged
            // again before the script value is read.
            _selectedElements.Clear();
            _selectedElements.Add(element);
            UpdateMultiProperties();
            UpdatePropertyObservers();

            // The value read under this key is thrown away, so only the act of reading it matters.
            _ = PsVal["OnPostCloseDialog"];
        }

        public bool ActiveSelectionIsEmpty => !_selectedElements.Any();

        public bool SingleElementIsSelected => _selectedElements.Count == 1;

        public bool IsValid => !IsInvalid;

        /// <summary>
        /// Validity covers every document passed to the constructor, not only the selected ones. An
        /// empty document list counts as valid.
        /// </summary>
        public bool IsInvalid => _documentInfo.Select(a => a.Properties).Any(b => !b.IsValid);

        /// <summary>
        /// These mode flags are fixed: this dialog is never in edit mode and always in create mode.
        /// </summary>
        public bool EditMode => false;

        public bool NotEditMode => !EditMode;

        public bool CreateMode => true;

        public bool NotCreateMode => !CreateMode;

        public Dictionary<string, string> UIString => _uiString;

        public IndexerForwarder<string, IProperty> Prop => _propIndexerForwarder;

        /// <summary>
        /// With zero or several documents selected, bindings get a shared
        /// DummyPathAndFilenameHandler instead of the handler of one particular document.
        /// </summary>
        public IPathAndFileNameHandler PathAndFileNameHandler => _selectedElements.Count == 1 ? _selectedElements[0].Handler : _dummyPathAndFilenameHandler;

        public IVaultServices VaultServices
        {
            get => _vaultService;
            // Assignments are ignored, and the value always comes from the constructor.
            private set { }
        }

        public DSNumSchemeCtrlViewModel NumSchemeCtrlViewModel { get; set; }

    }
}
