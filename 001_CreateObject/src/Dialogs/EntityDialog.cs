using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using Autodesk.Connectivity.WebServices;
using Common;
using Common.Vault;
using CreateObject.WPF;

namespace CreateObject.Dialogs
{
    /// <summary>
    /// What the folder and custom object dialogs share: the server's property definitions and
    /// categories of the entity class, the property set and view model, the dialog window from
    /// the configuration folder, and the steps after the window closes.
    /// </summary>
    public abstract class EntityDialog
    {
        internal const string DynamicPropertiesFile = "VaultDynamicProperties.xml";
        internal const string UserDefinedPropertyBehavior = "UserDefinedProperty";

        protected WPF.VaultProperties _vaultProperties;
        protected IEnumerable<CatCfg> _catCfgs;
        protected IProperty _categoryProperty;
        protected DynamicProperties _dynamicProperties;

        protected EntityDialog()
        {
            _dynamicProperties = new DynamicProperties(new DsXmlLoader(
                ServiceLocator.Instance.Get<IVdsConfigurationPath>().GetConfigurationFile(DynamicPropertiesFile)));
        }

        /// <summary>
        /// "FLDR" or "CUSTENT".
        /// </summary>
        protected abstract string EntityClassId { get; }

        /// <summary>
        /// The dialog window's file in the configuration folder.
        /// </summary>
        protected abstract string XamlFileName { get; }

        internal IEnumerable<PropDefInfo> PropDefInfos { get; private set; }

        internal IEnumerable<PropInst> AllPropInsts { get; set; }

        public WPF.VaultProperties VaultProperties
        {
            get { return _vaultProperties; }
            set { _vaultProperties = value; }
        }

        public FileViewModel ViewModel { get; set; }

        internal abstract bool InitializeProperties();

        internal abstract bool DoPostDialogActions();

        internal abstract void DoCancelActions();

        /// <summary>
        /// Builds the properties, shows the window and, when the user confirms, saves.
        /// </summary>
        public bool Execute()
        {
            if (!InitializeProperties())
                return false;
            if (ShowWindow() == true)
                return DoPostDialogActions();
            DoCancelActions();
            return false;
        }

        /// <summary>
        /// Shows the dialog's window from the configuration folder on the view model, after the
        /// scripts' InitializeWindow; a window that does not parse is shown as the error.
        /// </summary>
        private bool? ShowWindow()
        {
            var xamlFile = new LocalDefaultXamlFile(ServiceLocator.Instance.Get<IVdsConfigurationPath>()) { Name = XamlFileName };
            Window window;
            try
            {
                window = new XamlObjectsFactory().CreateXamlObjectFromString<Window>(xamlFile.Xaml);
                window.DataContext = ViewModel;
                ViewModel.Runspace.SessionStateProxy.SetVariable("dsWindow", window);
                ViewModel.PsCmd["InitializeWindow"].Execute(null);
            }
            catch (XamlParseException ex)
            {
                window = new Window
                {
                    Height = 360,
                    Width = 600,
                    WindowStyle = WindowStyle.ToolWindow,
                    Topmost = true,
                    Content = new ErrorReporter().GetErrorControl(ex, xamlFile.FileName)
                };
            }
            return window.ShowDialog();
        }

        /// <summary>
        /// The definitions of the entity class, the category configurations of its user-defined
        /// properties, and "_Category" listing the categories of the class.
        /// </summary>
        internal void LoadPropertyDefinitions()
        {
            var vault = VaultServices.Instance;
            PropDefInfos = vault.GetPropertyDefinitionInfosByEntityClassId(EntityClassId, null);
            _catCfgs = vault.TryGetCategoryConfigurationsByBehaviorNames(EntityClassId, false, new[] { UserDefinedPropertyBehavior }, out _)
                       ?? Enumerable.Empty<CatCfg>();
            _categoryProperty = new SpecialProperty("_Category", null,
                vault.TryGetCategoriesByEntityClassId(EntityClassId, true, out _) ?? new Cat[0], "");
        }

        /// <summary>
        /// Sends the user properties' values to the server.
        /// </summary>
        internal bool AddProperties()
        {
            var values = new Dictionary<long, object>();
            foreach (var property in VaultProperties.Properties.Where(p => p.IsUserProperty && p.Id > 0))
                values[property.Id] = property.Value;
            return UpdateProperties(values);
        }

        protected abstract bool UpdateProperties(Dictionary<long, object> values);

        /// <summary>
        /// The category chosen in "_Category"; null when none of the listed ones is chosen.
        /// </summary>
        protected Cat SelectedCategory()
        {
            return _categoryProperty.ListValues.OfType<Cat>().FirstOrDefault(c => c.Name.Equals(_categoryProperty.Value));
        }

        /// <summary>
        /// Marks the properties for which the server reports a compliance failure.
        /// </summary>
        protected void MarkNonCompliant(HashSet<long> nonCompliantPropDefIds)
        {
            foreach (var property in VaultProperties.Properties.OfType<Property>())
                property.IsCompliant = !nonCompliantPropDefIds.Contains(property.Id);
        }

        internal void CleanupRunspace()
        {
            Common.Powershell.VaultPowerShell.Instance().CleanRunspace();
        }

        /// <summary>
        /// Generates a number from the scheme chosen in "_NumSchm" and the field values entered,
        /// into "_GeneratedNumber" for the scripts that name the object.
        /// </summary>
        internal void GenerateNumbers(FileViewModel vm)
        {
            var numSchemeCtrlViewModel = vm.NumSchemeCtrlViewModel;
            if (numSchemeCtrlViewModel == null)
                return;
            var number = new VaultNumberGenerator(numSchemeCtrlViewModel).GenerateFileNumber();
            if (number != null)
                VaultProperties.GetOrCreateProperty("_GeneratedNumber").Value = number;
        }
    }
}
