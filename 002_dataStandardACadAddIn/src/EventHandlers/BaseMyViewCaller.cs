using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Connectivity.WebServices;
using dataStandard.ACadAddIn.AutoCadProperties;
using dataStandard.ACadAddIn.Mechanical;
using dataStandard.ACadAddIn.PathHandler;
using dataStandard.ACadAddIn.TitleBlock;
using dataStandard.ACadAddIn.VaultHelpers;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.NumberingScheme;
using dataStandard.UI.ViewModel;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace dataStandard.ACadAddIn.EventHandlers
{
    /// <summary>
    /// Template for the property-dialog flow of one drawing. Subclasses decide when to skip, which
    /// initial path to use, how the path handler and property collection are built and how the
    /// drawing is saved.
    /// </summary>
    internal abstract class BaseMyViewCaller
    {
        protected static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected readonly IMyViewDialog _myViewDialog;
        protected readonly IUIlocalization _uIlocalization;
        private readonly List<ITitleBlock> _titleBlocks;
        protected Document _document;
        protected Database _database;
        protected string _fullFileName;
        protected string _initialPath;
        protected string _initialFileName;
        protected bool _editMode;
        protected AutoCadPathAndFileNameHandler _autocadPathAndFileNameHandler;
        protected AutoCadProperties.AutoCadProperties _autocadProperties;
        private IVaultSecurityInfo _securityInfo;
        private VaultServices _vaultServices;
        private IEnumerable<CatCfg> _catCfgs = Enumerable.Empty<CatCfg>();

        protected abstract void SaveFinally();
        protected abstract bool DoPostMyViewStuff();
        protected abstract bool ShouldSkipMyView();
        protected abstract bool DetermineInitialPath();
        protected abstract void InitializeHandlerAndProperties();
        protected abstract bool ShowDataStandardDialog();

        protected BaseMyViewCaller(IMyViewDialog myViewDialog, List<ITitleBlock> titleBlocks, IUIlocalization uIlocalization)
        {
            _myViewDialog = myViewDialog;
            _titleBlocks = titleBlocks ?? new List<ITitleBlock>();
            _uIlocalization = uIlocalization;
        }

        public bool EditMode
        {
            get { return _editMode; }
        }

        /// <summary>
        /// The initial path comes first, because the skip rules read the initial file name. Returns
        /// false when the dialog was cancelled, the drawing was refused or an error occurred; true
        /// when the drawing may be saved, also when no dialog was needed.
        /// </summary>
        public bool Execute()
        {
            try
            {
                if (!DetermineInitialPath())
                    return false;
                if (ShouldSkipMyView())
                    return true;

                InitializeVaultInfo();
                InitializeHandlerAndProperties();
                InitializeVaultProperties();
                _autocadProperties.RegisterHandlers(CategoryHandler);
                UpdateVdsCategoryCustomProperty();

                if (!ShowDataStandardDialog())
                    return true;

                var documentInformations = new List<IDocumentInformation> { new DocumentInformation(_autocadPathAndFileNameHandler, _autocadProperties) };
                if (!_myViewDialog.ShowMyView(documentInformations, _securityInfo, Autodesk.AutoCAD.ApplicationServices.Application.AcadApplication, _document,
                        _uIlocalization != null ? _uIlocalization.UIString : new Dictionary<string, string>()))
                    return false;
                if (!DoPostMyViewStuff())
                    return false;

                _titleBlocks.ForEach(t => t.UpdateTitleBlockFromPropertyDictionary());
                SaveFinally();
                return true;
            }
            catch (Exception e)
            {
                log.Error("Exception when calling myView", e);
                return false;
            }
        }

        /// <summary>
        /// Without a vault connection the security info stays null and the dialog opens without
        /// vault categories and mappings.
        /// </summary>
        private void InitializeVaultInfo()
        {
            try
            {
                _securityInfo = new EDMSecurityProxy().SecurityInfo;
                if (_securityInfo != null)
                    _vaultServices = new VaultServices(_securityInfo);
            }
            catch (Exception ex)
            {
                log.Error("exception while generating EDMSecurityProxy", ex);
            }
        }

        private void InitializeVaultProperties()
        {
            if (_vaultServices == null)
                return;
            _catCfgs = _vaultServices.GetCatCfgs();
            new VaultMappedPropertyService(_vaultServices).AddVaultMappings(_catCfgs, _autocadProperties, "AutoCAD");
        }

        /// <summary>
        /// The category list holds the vault's file categories. In edit and copy mode the category
        /// of the vault file with the same name is taken over.
        /// </summary>
        private void UpdateVdsCategoryCustomProperty()
        {
            var categoryProperty = _autocadProperties.Properties.First(p => p.Name.Equals("VDS_Category"));
            categoryProperty.ListValues = _catCfgs.Select(c => c.Cat);
            if (_vaultServices == null || !(_autocadPathAndFileNameHandler.EditMode || _autocadPathAndFileNameHandler.CopyMode))
                return;
            string categoryName = _vaultServices.GetCategoryNameByFileName(_autocadPathAndFileNameHandler.FileName);
            categoryProperty.Value = string.IsNullOrWhiteSpace(categoryName) ? categoryProperty.Value : categoryName;
        }

        /// <summary>
        /// Every property gets the Id of the category whose name equals the selected value; with no
        /// match every CatId is cleared.
        /// </summary>
        private void CategoryHandler(IProperty categoryProperty)
        {
            CatCfg catCfg = _catCfgs.FirstOrDefault(c => categoryProperty != null && c.Cat.Name.Equals(categoryProperty.Value));
            foreach (IProperty property in _autocadProperties.Properties)
                property.CatId = catCfg?.Cat?.Id;
        }

        /// <summary>
        /// Most values are read from the handler each time, so they follow its later changes.
        /// </summary>
        protected void AddDefaultDataStadardSystemProperties()
        {
            AddDataStandardSystemProperty("VDS_WorkspacePath", () => _autocadPathAndFileNameHandler.WorkSpacePath);
            AddDataStandardSystemProperty("VDS_VaultVirtualPath", () => _autocadPathAndFileNameHandler.VaultVirtualPath);
            AddDataStandardSystemProperty("VDS_CreateMode", () => !_autocadPathAndFileNameHandler.EditMode);
            AddDataStandardSystemProperty("VDS_NotCreateMode", () => _autocadPathAndFileNameHandler.EditMode);
            AddDataStandardSystemProperty("VDS_EditMode", () => _autocadPathAndFileNameHandler.EditMode);
            AddDataStandardSystemProperty("VDS_NotEditMode", () => !_autocadPathAndFileNameHandler.EditMode);
            AddDataStandardSystemProperty("VDS_CopyMode", () => _autocadPathAndFileNameHandler.CopyMode);
            AddDataStandardSystemProperty("VDS_FileName", () => _autocadPathAndFileNameHandler.FileName);
            AddDataStandardSystemProperty("VDS_FilePath", () => _autocadPathAndFileNameHandler.Path);
            AddDataStandardSystemProperty("VDS_FileExt", () => _autocadPathAndFileNameHandler.EXT);
            AddDataStandardSystemProperty("VDS_OriginalFileName", () => _autocadPathAndFileNameHandler.OriginalFileName);
            AddDataStandardSystemProperty("VDS_SuggestedVaultPath", () => _autocadPathAndFileNameHandler.SuggestedVaultPath);
            var hasBom = new BOMFinder().HasBOM();
            AddDataStandardSystemProperty("VDS_HasBOM", () => hasBom);
        }

        private void AddDataStandardSystemProperty(string name, Func<object> func)
        {
            _autocadProperties.Add(new DataStandardSystemProperty(name, func() ?? string.Empty, _uIlocalization, func));
        }

        /// <summary>
        /// Does nothing when there is no numbering scheme or it has no fields. An empty number
        /// leaves the target property unchanged. Errors are logged, not rethrown.
        /// </summary>
        protected void GenerateNumbers(MainViewModel mainViewModel)
        {
            try
            {
                DSNumSchemeCtrlViewModel numberSchemeVm = mainViewModel.NumSchemeCtrlViewModel;
                if (numberSchemeVm == null || !numberSchemeVm.NumSchmFields.Any())
                    return;

                string numberGenerated = new VaultNumberGenerator(mainViewModel.VaultServices, numberSchemeVm).GenerateFileNumber();
                if (string.IsNullOrEmpty(numberGenerated))
                    return;
                IProperty property = _autocadProperties.Properties.FirstOrDefault(a => a.Name.Equals(numberSchemeVm.GeneratedNumberProperty));
                if (property == null)
                {
                    log.Error($"{numberSchemeVm.GeneratedNumberProperty} does not exists. Please add it in the configuration file");
                    return;
                }
                property.Value = numberGenerated;
            }
            catch (Exception ex)
            {
                log.ErrorFormat("Error in GenerateNumbers(): {0}", ex.Message);
            }
        }

        /// <summary>
        /// Adds the display name of each property shown for the chosen category to that category's
        /// entry in the dynamic properties file, once.
        /// </summary>
        protected void WriteCategoryPropertiesToXmlFile(MainViewModel mainViewModel)
        {
            if (mainViewModel == null || mainViewModel.DynamicPropertiesCategory == null)
                return;
            var categoryName = mainViewModel.DynamicPropertiesCategory.Name;
            try
            {
                IAppSettings appSettings = new MyViewSettings();
                var cfgManager = new VdsConfigurationManager(appSettings, new FileImpl());
                var dsXmlLoader = new DsXmlLoader(Path.Combine(cfgManager.GetConfigurationDirectory(), appSettings.DynamicPropertiesXml));
                var root = dsXmlLoader.LoadOrCreateXDocument("DynamicProperties").Root;
                var currentCategory = root.Elements("DynamicPropertiesCategory")
                    .FirstOrDefault(x => string.Equals((string)x.Attribute("Category"), categoryName, StringComparison.InvariantCultureIgnoreCase));
                if (currentCategory == null)
                {
                    currentCategory = new XElement("DynamicPropertiesCategory", new XAttribute("Category", categoryName));
                    root.Add(currentCategory);
                }
                foreach (IProperty property in mainViewModel.CollectionViewFilteredProperties)
                {
                    if (!currentCategory.Elements("DynamicProperty").Any(e => e.Value == property.DispName))
                        currentCategory.Add(new XElement("DynamicProperty", property.DispName));
                }
                dsXmlLoader.Save();
            }
            catch (Exception ex)
            {
                log.WarnFormat("WriteCategoryPropertiesToXmlFile(): Failed to write properties for category '{0}': {1}", categoryName, ex.Message);
            }
        }
    }
}
