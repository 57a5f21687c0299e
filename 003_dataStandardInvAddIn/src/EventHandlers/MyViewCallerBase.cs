/*
 * Runs one myView dialog session for an Inventor document. Execute wraps TryExecute, which first
 * asks the subclass whether to skip and where the file starts. It then sets up Vault access,
 * builds the path handler and property collection, adds read-only system properties and Vault
 * mappings, wires the category listener, and shows the dialog. Subclasses supply the five abstract
 * steps and must set _inventorDocument and _nameValueMap before calling Execute; all steps then
 * share state through the protected fields. A confirmed dialog runs DoPostMyViewStuff, and helpers
 * here fill generated numbers and record category properties in an XML file.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Xml.Linq;
using Autodesk.Connectivity.WebServices;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;
using dataStandard.UI.NumberingScheme;
using dataStandard.UI.ViewModel;
using Inventor;
using log4net;
using Document = Inventor.Document;
using HandlingCodeEnum = Inventor.HandlingCodeEnum;
using Path = System.IO.Path;

#endregion

namespace dataStandard.InvAddIn.EventHandlers
{
  internal abstract class MyViewCallerBase
  {
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    protected readonly Inventor.Application _inventorApplication;
    protected readonly IList<Document> _alreadyShownDocuments;
    protected readonly ICheckInCaller _checkInCaller;
    protected List<IDocumentInformation> _documentInfo;
    protected IVaultUtils _vaultUtils;
    protected string _initialPath;
    /// <summary>
    /// Set by each subclass in InitializeHandlerAndProperties; the copy flow reads it again after
    /// the dialog to decide whether to start a check-in.
    /// </summary>
    protected bool _editMode;
    protected InventorPathAndFileNameHandler _inventorPathAndFileNameHandler;
    protected IPropertyCollection _inventorProperties;
    protected _Document _inventorDocument;
    protected NameValueMap _nameValueMap;

    /// <summary>
    /// Assigned on every run by InitializeVaultInfo, with a placeholder object if the proxy fails,
    /// and passed to the dialog in ShowMyView.
    /// </summary>
    protected IVaultSecurityInfo securityInfo;
    protected IMyViewDialog
      _myViewDialog;

    private readonly IUIlocalization _uIlocalization;
    private IFile _file;
    private VaultServices _vaultServices;
    /// <summary>
    /// Loaded in InitializeVaultProperties; UpdateVdsCategoryCustomProperty and CategoryHandler
    /// read it, so both depend on that step having run first.
    /// </summary>
    private IEnumerable<CatCfg> _catCfgs;
    private VaultMappedPropertyService _vaultMappedPropertyService;

    protected bool _isNewDocument = true;

    protected abstract void DoPostMyViewStuff();
    protected abstract bool ShouldSkipMyView();
    protected abstract bool DetermineInitialPath();
    protected abstract void InitializeHandlerAndProperties();
    protected abstract bool ShowDataStandardDialog();

    internal string InitialPath
    {
      get { return _initialPath; }
    }

    internal string FullFileName
    {
      get { return _inventorPathAndFileNameHandler.FullFileName; }
    }

    internal bool IsNewFile
    {
      get { return _isNewDocument; }
    }

    internal IUIlocalization UIlocalization
    {
      get { return _uIlocalization; }
    }

    internal IFile File
    {
      get { return _file; }
      set { _file = value; }
    }

    /// <summary>
    /// Each caller starts with its own FileImpl; the File setter can replace it, and
    /// SkipForNotExistingXamlFile and WriteCategoryPropertiesToXmlFile both use whichever instance
    /// is current.
    /// </summary>
    internal MyViewCallerBase(Inventor.Application inventorApplication,
                              IList<Document> alreadyShownDocuments,
                              ICheckInCaller checkInCaller,
                              IMyViewDialog myViewDialog,
                              IUIlocalization uIlocalization)
    {
      _inventorApplication = inventorApplication;
      _alreadyShownDocuments = alreadyShownDocuments;
      _checkInCaller = checkInCaller;
      _myViewDialog = myViewDialog;
      _uIlocalization = uIlocalization;
      _file = new FileImpl();
    }

    /// <summary>
    /// Any exception from the whole flow is logged and reported as kEventHandled. The attribute
    /// lets this catch also receive corrupted-state exceptions under the .NET Framework, so no
    /// failure reaches the Inventor event source.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    public HandlingCodeEnum Execute()
    {
      try
      {
        return TryExecute();
      }
      catch (Exception e)
      {
        log.Error("Exception when calling myView", e);
        return HandlingCodeEnum.kEventHandled;
      }
    }

    /// <summary>
    /// Order matters. Vault info must exist before the vault properties are read. The handler and
    /// property collection must exist before system properties, vault mappings and listeners are
    /// added. The category handler is registered before the category value is set. A skip and a
    /// failed initial path return kEventNotHandled, so the program goes on with its own handling.
    /// </summary>
    private HandlingCodeEnum TryExecute()
    {
      if (ShouldSkipMyView())
      {
        return HandlingCodeEnum.kEventNotHandled;
      }

      if (!DetermineInitialPath())
      {
        return HandlingCodeEnum.kEventNotHandled;
      }

      InitializeVaultInfo();

      InitializeHandlerAndProperties();
      AddDefaultMyViewSystemProperties();
      InitializeVaultProperties();
      CreateListeners();

      UpdateVdsCategoryCustomProperty(_vaultUtils);

      if (!ShowDataStandardDialog())
      {
        return HandlingCodeEnum.kEventNotHandled;
      }

      return ShowMyView();
    }

    /// <summary>
    /// Fills the category choice list from the loaded category configs. If no property is named
    /// VDS_Category, First throws, and Execute turns that into a logged kEventHandled.
    /// </summary>
    private void UpdateVdsCategoryCustomProperty(IVaultUtils vaultUtils)
    {
      var categoryProperty = _inventorProperties.Properties.First(p => p.Name.Equals("VDS_Category"));
      categoryProperty.ListValues = _catCfgs.Select(c => c.Cat);

      // In create mode the value is left as the collection built it. In edit, copy and
      // save-copy-as modes, the category is looked up from Vault by file name.
      if (_inventorPathAndFileNameHandler.EditMode || _inventorPathAndFileNameHandler.CopyMode || _inventorPathAndFileNameHandler.SaveCopyAsMode)
      {
        string categoryNameByFileName = vaultUtils.GetCategoryNameByFileName(_inventorPathAndFileNameHandler.FileName);
        if (!string.IsNullOrWhiteSpace(categoryNameByFileName))
        {
          categoryProperty.Value = categoryNameByFileName;
          return;
        }

        // Writes the current value back through the setter so the same path runs as for a real
        // change; CreateListeners has already registered CategoryHandler by this point.
        categoryProperty.Value = categoryProperty.Value;
      }
    }
    private void CreateListeners()
    {
      _inventorProperties.RegisterHandlers(CategoryHandler);
    }

    /// <summary>
    /// Gives every property the Id of the category whose name matches the selected value, or null
    /// when nothing matches. Example: selecting a value equal to a config's Cat.Name stamps that
    /// Cat.Id on all properties; an unknown value clears CatId on all of them.
    /// </summary>
    private void CategoryHandler(IProperty categoryProperty)
    {
      CatCfg catCfg = _catCfgs.FirstOrDefault(c => categoryProperty != null && c.Cat.Name.Equals(categoryProperty.Value));

      foreach (IProperty property in _inventorProperties.Properties)
      {
        if (catCfg != null && catCfg.Cat != null)
        {
          property.CatId = catCfg.Cat.Id;
        }
        else
        {
          property.CatId = null;
        }
      }
    }

    /// <summary>
    /// On failure a placeholder with empty strings and UserID -1 is assigned, so the flow continues
    /// and the dialog still receives a security info object.
    /// </summary>
    private void InitializeVaultInfo()
    {
      try
      {
        EDMSecurityProxy edmSecurityProxy = new EDMSecurityProxy();
        securityInfo = edmSecurityProxy.SecurityInfo;
        _vaultServices = new VaultServices(securityInfo);
      }
      catch (Exception ex)
      {
        log.Error("exception while generating EDMSecurityProxy", ex);
        securityInfo = new VaultSecurityInfo()
        {
          RemoteHost = "",
          Ticket = "",
          Vault = "",
          UserID = -1
        };
      }
    }

    /// <summary>
    /// The dialog receives a single-element document list and the localized strings, or an empty
    /// dictionary when no localization is set. Confirmation runs the subclass post-processing and
    /// returns kEventNotHandled so Inventor carries on; cancelling returns kEventCanceled.
    /// </summary>
    private HandlingCodeEnum ShowMyView()
    {
      List<IDocumentInformation> documentInformations = new List<IDocumentInformation> { new DocumentInformation(_inventorPathAndFileNameHandler, _inventorProperties) };

      bool result = _myViewDialog.ShowMyView(documentInformations, securityInfo, _inventorApplication, _inventorDocument, _uIlocalization != null ? _uIlocalization.UIString : new Dictionary<string, string>());

      if (result)
      {
        DoPostMyViewStuff();
        return HandlingCodeEnum.kEventNotHandled;
      }

      return HandlingCodeEnum.kEventCanceled;
    }

    /// <summary>
    /// An existing _vaultUtils is reused. The mapping service and the category configs are rebuilt
    /// on every call, and the Vault mappings are added to the current property collection, which
    /// must already exist.
    /// </summary>
    protected virtual void InitializeVaultProperties()
    {
      if (_vaultUtils == null)
      {
        _vaultUtils = new VaultUtils(_vaultServices, new FileImpl());
      }

      // Repopulate the categories and reload the catCfg
      _vaultMappedPropertyService = new VaultMappedPropertyService(_vaultServices);
      _catCfgs = _vaultUtils.GetCatCfgs(true);
      _vaultMappedPropertyService.AddVaultMappings(_catCfgs, _inventorProperties, "Inventor");
    }

    /// <summary>
    /// Returns true when any document property name equals an entry of the comma-separated
    /// SkipForProperties setting. Names are compared exactly as split, case-sensitive and with
    /// spaces kept.
    /// </summary>
    protected bool SkipMyViewForProperties(_Document invDoc)
    {
      if (invDoc == null)
      {
        throw new ArgumentNullException("invDoc");
      }

      string skipForProperties = InventorPropertyDefinitionInformation.Instance.SkipForProperties;
      if (string.IsNullOrEmpty(skipForProperties))
      {
        return false;
      }

      if (invDoc.FilePropertySets != null)
      {
        // Example: a setting of "A,B" with a document property named B gives the intersection {B},
        // so the dialog is skipped.
        string[] inventorSkipForPropertyNames = skipForProperties.Split(',');
        List<string> inventorDocPropertyNames = new List<string>();
        foreach (PropertySet propertySet in invDoc.FilePropertySets)
        {
          foreach (Property property in propertySet)
          {
            inventorDocPropertyNames.Add(property.Name);
          }
        }

        // intersect both lists
        var results = inventorSkipForPropertyNames.Intersect(inventorDocPropertyNames);
        if (results.Any())
        {
          return true;
        }
      }

      return false;
    }

    protected bool SkipForNotExistingXamlFile()
    {
      return File.SkipForNotExistingFile(_myViewDialog.GetXamlFileName());
    }

    /// <summary>
    /// Adds read-only VDS_* properties that the dialog can bind to. The special-files flag is added
    /// even without a path handler; the rest need the handler and are otherwise logged as missing.
    /// </summary>
    protected void AddDefaultMyViewSystemProperties()
    {
      AddMyViewSystemProperties(
      "VDS_GenerateFileNumber4SpecialFiles",
      () => new VaultGlobalPreferences().IsGFN4SpecialFiles);

      if (_inventorPathAndFileNameHandler != null)
      {
        AddMyViewSystemProperties(
          "VDS_WorkspacePath",
          () => _inventorPathAndFileNameHandler.WorkSpacePath);

        AddMyViewSystemProperties(
          "VDS_VaultVirtualPath",
          () => _inventorPathAndFileNameHandler.VaultVirtualPath);

        // Create and edit flags are mirror images computed from EditMode, so exactly one of each
        // pair is true.
        AddMyViewSystemProperties("VDS_CreateMode", () => !_inventorPathAndFileNameHandler.EditMode);
        AddMyViewSystemProperties("VDS_NotCreateMode", () => _inventorPathAndFileNameHandler.EditMode);

        AddMyViewSystemProperties("VDS_EditMode", () => _inventorPathAndFileNameHandler.EditMode);
        AddMyViewSystemProperties("VDS_NotEditMode", () => !_inventorPathAndFileNameHandler.EditMode);

        AddMyViewSystemProperties("VDS_CopyMode", () => _inventorPathAndFileNameHandler.CopyMode);
        AddMyViewSystemProperties("VDS_SaveCopyAsMode", () => _inventorPathAndFileNameHandler.SaveCopyAsMode);

        AddMyViewSystemProperties("VDS_FileName", () => _inventorPathAndFileNameHandler.FileName);
        AddMyViewSystemProperties("VDS_FilePath", () => _inventorPathAndFileNameHandler.Path);
        AddMyViewSystemProperties("VDS_FileExt", () => _inventorPathAndFileNameHandler.EXT);

        AddMyViewSystemProperties("VDS_OriginalFileName", () => _inventorPathAndFileNameHandler.OriginalFileName);
        // Unlike the others, this value is taken now as a cached value rather than a function, so
        // any change to SuggestedVaultPath must happen before this method runs.
        AddMyViewSystemProperties("VDS_SuggestedVaultPath", null, _inventorPathAndFileNameHandler.SuggestedVaultPath);
        return;
      }

      log.Error("Null _pathAndFileNameHandler. myView default system properties not added to the prop collection!");
    }

    /// <summary>
    /// Wraps either a value function or a cached value in a system property with no visibility
    /// expressions and appends it to the current collection.
    /// </summary>
    private void AddMyViewSystemProperties(
      string name,
      Func<object> func,
      Object value = null)
    {
      InventorProperty aProperty = new MyViewSytemProperty(
        name: name,
        cachedValue: value,
        visibilityExpressions: new List<string>(),
        uiLocalization: _uIlocalization,
        func: func);

      _inventorProperties.Add(aProperty);
    }

    /// <summary>
    /// Does nothing when no numbering scheme view model exists or it has no fields. An empty
    /// generated number is not written, a missing target property is logged, and any exception is
    /// logged by message only.
    /// </summary>
    protected void GenerateNumbers(MainViewModel mainViewModel)
    {
      try
      {
        DSNumSchemeCtrlViewModel numberSchemeVm = mainViewModel.NumSchemeCtrlViewModel;

        if (numberSchemeVm == null || !numberSchemeVm.NumSchmFields.Any())
        {
          return;
        }

        VaultNumberGenerator vaultNumberGenerator = new VaultNumberGenerator(mainViewModel.VaultServices, numberSchemeVm);
        string numberGenerated = vaultNumberGenerator.GenerateFileNumber();

        if (!string.IsNullOrEmpty(numberGenerated))
        {
          IProperty property = _inventorProperties.Properties.FirstOrDefault(a => a.Name.Equals(numberSchemeVm.GeneratedNumberProperty));
          if (property == null)
          {
            log.Error($"{numberSchemeVm.GeneratedNumberProperty} does not exists. Please add it in the configuration file");
            return;
          }

          property.Value = numberGenerated;
        }
      }
      catch (Exception ex)
      {
        log.ErrorFormat("Error in GenerateNumbers(): {0}", ex.Message);
      }
    }

    /// <summary>
    /// Records the display names of the filtered properties under the selected category in the
    /// dynamic properties XML in the configuration directory, adding only names not already
    /// present.
    /// </summary>
    internal void WriteCategoryPropertiesToXmlFile(MainViewModel mainViewModel)
    {
      if (mainViewModel == null || mainViewModel.DynamicPropertiesCategory == null)
        return;

      var categoryName = mainViewModel.DynamicPropertiesCategory.Name;
      var filteredPsPropertyList = mainViewModel.CollectionViewFilteredProperties;

      try
      {
        IAppSettings appSettings = new MyViewSettings();
        var cfgManager = new VdsConfigurationManager(appSettings, this._file);
        var dsXmlLoader = new DsXmlLoader(Path.Combine(cfgManager.GetConfigurationDirectory(), appSettings.DynamicPropertiesXml));

        var xDoc = dsXmlLoader.LoadOrCreateXDocument("DynamicProperties");
        var root = xDoc.Root;
        // A loaded or created document without a root gets a DynamicProperties root before the
        // category lookup.
        if (root == null)
        {
          root = new XElement("DynamicProperties");
          xDoc.Add(root);
        }
        var currentCategory = GetOrCreateDynamicPropertiesXElement(root, categoryName);

        foreach (IProperty property in filteredPsPropertyList)
        {
          // If the same display name appears more than once under the category, SingleOrDefault
          // throws; the catch below logs a warning and the file is not saved.
          XElement propertyElement = currentCategory.Elements("DynamicProperty").SingleOrDefault(e => e.Value == property.DispName);
          if (propertyElement == null)
            currentCategory.Add(new XElement("DynamicProperty", property.DispName));
        }

        dsXmlLoader.Save();
      }
      catch (Exception ex)
      {
        log.WarnFormat("WriteCategoryPropertiesToXmlFile(): Failed to write properties for category '{0}' in InventorDynamicProperties.xml: {1}", categoryName, ex.Message);
      }
    }

    /// <summary>
    /// Category names match case-insensitively. If a category element has no Category attribute,
    /// the cast gives null and Equals throws, so this method logs and returns null.
    /// </summary>
    private XElement GetOrCreateDynamicPropertiesXElement(XElement rootElement, string categoryName)
    {
      try
      {
        XElement currentCategory = rootElement.Elements("DynamicPropertiesCategory")
                                              .FirstOrDefault(
                                                  x =>
                                                  ((string)x.Attribute("Category")).Equals(
                                                      categoryName, StringComparison.InvariantCultureIgnoreCase));
        if (currentCategory == null)
        {
          currentCategory = new XElement("DynamicPropertiesCategory");
          currentCategory.SetAttributeValue("Category", categoryName);
          rootElement.Add(currentCategory);
        }

        return currentCategory;
      }
      catch (Exception exception)
      {
        log.Error(exception);
      }

      return null;
    }
  }
}
