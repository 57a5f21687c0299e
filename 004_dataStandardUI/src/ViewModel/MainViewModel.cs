/*
 * View model for a data standard dialog, built over the property collection of the first document
 * it is given. Properties are read through Prop, which creates missing ones on demand. Validity
 * and mode flags are recomputed on each read from the collection and the path handler. A filtered
 * and sorted view serves the dynamic-properties category. Prop and UIString are also published as
 * variables in the PowerShell runspace so scripts can use them, and CleanUp clears those
 * variables. OnSessionEnding blocks closing in create mode when the target file already exists.
 */
namespace dataStandard.UI.ViewModel
{
    using System.Dynamic;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Windows.Data;
    using System.Reflection;
    using System;
    using System.Collections.Generic;
    using Autodesk.DataManagement.Client.Framework;
    using Autodesk.DataManagement.Client.Framework.Forms;
    using Autodesk.DataManagement.Client.Framework.Forms.Currency;
    using Autodesk.DataManagement.Client.Framework.Vault;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
    using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
    using Autodesk.Connectivity.WebServices;
    using log4net;
    using System.Windows;
    using System.Linq;
    using System.IO;
    using dataStandard.Interfaces.Interfaces;

    public class MainViewModel : PsViewModel, IMainViewModel
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IVaultServices _vaultService;
        private readonly IPathAndFileNameHandler _pathAndFileNameHandler;
        private IndexerForwarder<string, IProperty> _prop;
        private readonly IPropertyCollection _properties;
        private Dictionary<string, string> _uiString;
        private readonly IDynamicProperties _dynamicProperties;
        private readonly ListCollectionView _collectionView;

        /// <summary>
        /// Only documentInfo[0] is used, so an empty list fails at the indexer. Prop and UIString
        /// write to the base class Runspace, so it must already exist when this constructor body
        /// runs.
        /// </summary>
        public MainViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiString, IDynamicProperties dynamicProperties, IVaultServices vaultService)
        {
            _vaultService = vaultService;

            log.DebugFormat("Entering method {0} of {1}", nameof(MainViewModel), typeof(MainViewModel));
            IDocumentInformation docInfo = documentInfo[0];
            _properties = docInfo.Properties;
            _pathAndFileNameHandler = docInfo.Handler;
            // Indexing Prop, from bindings or from scripts, goes through GetOrCreatProperty.
            Prop = new IndexerForwarder<string, IProperty>(GetOrCreatProperty, null);
            UIString = uiString;
            _dynamicProperties = dynamicProperties;
            // The default view is the one that WPF bindings to this same collection share. The
            // Filter and CustomSort that DynamicProperties sets later therefore affect those
            // bindings too.
            _collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(_properties.Properties);
        }

        /// <summary>
        /// Names starting with "_" are looked up with a "VDS" prefix, so "_Title" matches
        /// "VDS_Title", ignoring case. A missing property is created as an empty string property
        /// under the name it was looked up by. A null name throws.
        /// </summary>
        private IProperty GetOrCreatProperty(string propName)
        {
            // Attempt to find the property; if not found, create it.
            var name = propName.StartsWith("_") ? "VDS" + propName : propName;
            // With duplicate names, only the first case-insensitive match is returned.
            var property = _properties.Properties
                .FirstOrDefault(p => p.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase));
            if (property == null)
            {
                // The new property is added to the collection, so the next lookup of the same name
                // finds it instead of adding another.
                property = _properties.AddCustomProperty(name, "", TypeCode.String, null, null);
                log.InfoFormat("Added property '{0}'.", name);
            }
            return property;
        }


        public static string Name
        {
            get { return "MainViewModel"; }
        }

        /// <summary>
        /// Raises change notifications for every validity-derived property at once. Their getters
        /// scan the collection on each read, so bound controls pick up the new state only after
        /// these notifications.
        /// </summary>
        private void OnPropertiesValidChanged(IPropertyCollection propertyCollection)
        {
            log.DebugFormat("Entering method {0} of {1}", nameof(OnPropertiesValidChanged), typeof(MainViewModel));
            try
            {
                OnPropertyChanged("IsValid");
                OnPropertyChanged("IsInvalid");
                OnPropertyChanged("ValidProperties");
                OnPropertyChanged("ValidPropertiesCount");
                OnPropertyChanged("InvalidProperties");
                OnPropertyChanged("InvalidPropertiesCount");
            }
            finally
            {
                log.DebugFormat("Leaving method {0} of {1}", nameof(OnPropertiesValidChanged), typeof(MainViewModel));
            }
        }

        internal override void ExecutePostCloseDialogFunction(object obj = null)
        {
            // Runs the script registered as "OnPostCloseDialog", passing "Create" or "Edit". Copy
            // mode is not passed separately; it reports whichever of the two EditMode gives.
            PsCmd["OnPostCloseDialog"].Execute(CreateMode ? "Create" : "Edit");
        }

        public IEnumerable<IProperty> ValidProperties
        {
            // The result is a lazy query, so it reflects validity at the time it is enumerated,
            // not at the time the property is read.
            get { return _properties.Properties.Where(a => a.IsValid); }
        }

        public int ValidPropertiesCount
        {
            get { return _properties.Properties.Count(a => a.IsValid); }
        }
        public IEnumerable<IProperty> InvalidProperties
        {
            get { return _properties.Properties.Where(a => a.IsInvalid); }
        }

        public int InvalidPropertiesCount
        {
            get { return _properties.Properties.Count(a => a.IsInvalid); }
        }

        /// <summary>
        /// Comes from the collection's own flag, not from InvalidPropertiesCount.
        /// </summary>
        public bool IsValid { get { return _properties.IsValid; } }

        public bool IsInvalid { get { return !_properties.IsValid; } }

        public bool IsGeneratedFileName
        {
            get { return _pathAndFileNameHandler.IsGeneratedFileName; }
        }

        public IPathAndFileNameHandler PathAndFileNameHandler
        {
            get { return _pathAndFileNameHandler; }
        }

        public bool EditMode
        {
            get { return _pathAndFileNameHandler.EditMode; }
        }

        public bool NotEditMode
        {
            get { return !this.EditMode; }
        }

        /// <summary>
        /// CreateMode is always the opposite of EditMode, so NotEditMode equals CreateMode and
        /// NotCreateMode equals EditMode. CopyMode is read separately from the handler.
        /// </summary>
        public bool CreateMode
        {
            get { return !_pathAndFileNameHandler.EditMode; }
        }

        public bool NotCreateMode
        {
            get { return !this.CreateMode; }
        }

        public bool CopyMode
        {
            get { return _pathAndFileNameHandler.CopyMode; }
        }

        public IPropertyCollection Properties
        {
            get { return _properties; }
        }

        /// <summary>
        /// Base cleanup runs first. The variables are then set to null, so the runspace no longer
        /// holds the window, document, properties or strings after the dialog ends.
        /// </summary>
        internal override void CleanUp()
        {
            base.CleanUp();
            Runspace.SessionStateProxy.SetVariable("MyViewWindow", null);
            Runspace.SessionStateProxy.SetVariable("dsWindow", null);
            Runspace.SessionStateProxy.SetVariable("Prop", null);
            Runspace.SessionStateProxy.SetVariable("UIString", null);
            Runspace.SessionStateProxy.SetVariable("Application", null);
            Runspace.SessionStateProxy.SetVariable("Document", null);
        }

        public IndexerForwarder<string, IProperty> Prop
        {
            get { return _prop; }
            // A null value is ignored, so both the field and the $Prop session variable keep their
            // earlier value.
            private set
            {
                if (value != null)
                {
                    _prop = value;
                    Runspace.SessionStateProxy.SetVariable("Prop", _prop);
                }
            }
        }

        private Cat _dynamicPropertiesCategory;

        public Cat DynamicPropertiesCategory
        {
            get { return _dynamicPropertiesCategory; }
            // A null value is ignored. Raising DynamicProperties makes bound controls call its
            // getter again, which re-runs filtering for the new category.
            set
            {
                if (value != null)
                {
                    _dynamicPropertiesCategory = value;
                    OnPropertyChanged("DynamicProperties");
                    OnPropertyChanged("DynamicPropertiesCategory");
                }
            }
        }

        public IEnumerable<IProperty> CollectionViewFilteredProperties
        {
            // Enumerates the shared view with its current filter and sort, without running the
            // dynamic-properties logic again.
            get { return _collectionView.Cast<IProperty>(); }
        }

        public IEnumerable<IProperty> DynamicProperties
        {
            // Reading this property has side effects. Each read runs the category's
            // dynamic-property logic and then replaces the filter and sort of the shared view, so
            // two reads run it twice. It returns null when the dynamic properties or the category
            // are missing.
            get
            {
                if (_dynamicProperties == null || _dynamicPropertiesCategory == null)
                    return null;

                _dynamicProperties.Execute(_dynamicPropertiesCategory.Name);

                _collectionView.Filter = _dynamicProperties.PropertyFilter;
                _collectionView.CustomSort = _dynamicProperties.GetCustomSort();
                return _collectionView.Cast<IProperty>();
            }
        }

        public Dictionary<string, string> UIString
        {
            get { return _uiString; }
            // A null value is ignored, the same as for Prop. Otherwise the dictionary is published
            // to scripts as $UIString.
            private set
            {
                if (value != null)
                {
                    _uiString = value;
                    Runspace.SessionStateProxy.SetVariable("UIString", _uiString);
                }
            }
        }

        public IVaultServices VaultServices
        {
            get { return _vaultService; }
            // The setter is empty, so assigning to it has no effect.
            private set { }
        }

        /// <summary>
        /// Lets callers force the view to be filtered again for the current category, without
        /// assigning a new category.
        /// </summary>
        public void RaiseCategoryChanged()
        {
            OnPropertyChanged("DynamicProperties");
            OnPropertyChanged("DynamicPropertiesCategory");
        }

        public DSNumSchemeCtrlViewModel NumSchemeCtrlViewModel { get; set; }

        /// <summary>
        /// Returns true to block the session from ending. It returns false when numbering-scheme
        /// fields exist or in edit mode. Example: create mode, no scheme fields, and the target
        /// file is already on disk, so a warning is shown and it returns true.
        /// </summary>
        public bool OnSessionEnding(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (NumSchemeCtrlViewModel != null && NumSchemeCtrlViewModel.NumSchmFields.Count > 0) 
                return false;

            var fullFileName = PathAndFileNameHandler.FullFileName;
            if (EditMode) 
                return false;

            return ShowFileExistsDialog(fullFileName);
        }

        /// <summary>
        /// Returns true only when the file exists, after showing the warning. Entries "MSG4" and
        /// "MSG5" in UIString override the default text and title. The default text names only
        /// FileName, not the full path.
        /// </summary>
        protected bool ShowFileExistsDialog(string fullFileName)
        {
            if (System.IO.File.Exists(fullFileName))
            {
                if (!UIString.TryGetValue("MSG4",
                    out string msgText))
                    msgText = $"A file with the name {PathAndFileNameHandler.FileName} already exists. Please choose another name.";
                if (!UIString.TryGetValue("MSG5",out string msgTitle))
                    msgTitle = "Warning";
                ShowMessageBox(msgText, msgTitle);
                return true;
            }
            return false;
        }

        private void ShowMessageBox(string msgText, string msgTitle)
        {
            // A warning box with a single OK button.
            MessageBoxService.Instance.ShowWarning(msgText, msgTitle, ButtonConfiguration.Ok);
        }
    }
}
