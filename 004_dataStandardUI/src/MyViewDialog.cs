/*
 * Shows a data-standard dialog whose window is loaded from a XAML file and driven by a
 * PowerShell-backed view model. ShowMyViewDialog builds the vault services and the view model,
 * then publishes vault objects, Visibility values and the host application and document as
 * runspace variables. It then opens the window modally. Creating the window exposes it to scripts
 * and runs their InitializeWindow command, and a XAML parse failure shows an error window instead.
 * Derived dialogs change the view model and XAML file through the virtual members.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.NumberingScheme;
using dataStandard.UI.View;
using dataStandard.UI.ViewModel;
using MessageBox = System.Windows.MessageBox;
using TextBox = System.Windows.Controls.TextBox;

namespace dataStandard.UI
{
	public class MyViewDialog : IMyViewDialog
	{
		/// <summary>
		/// Registers the assembly resolver once for the type, before any instance exists.
		/// </summary>
		static MyViewDialog()
		{
			AssemblyResolver.Add();
		}
		private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
		
		protected readonly IVdsConfigurationManager VdsConfigurationManager;
		/// <summary>
		/// Supplies the main XAML and dynamic-properties file names; both constructors keep this
		/// default instance.
		/// </summary>
		private readonly IAppSettings _settings = new MyViewSettings();

		public MyViewDialog()
		{
			VdsConfigurationManager = new VdsConfigurationManager(_settings, new FileImpl());
		}

		/// <summary>
		/// Only the configuration manager is replaced here; _settings stays the default
		/// MyViewSettings.
		/// </summary>
		public MyViewDialog(IVdsConfigurationManager vdsConfigurationManager)
		{
			VdsConfigurationManager = vdsConfigurationManager;
		}

		/// <summary>
		/// Asks the "don't show again" questions; the save-copy-as dialog makes its window their parent.
		/// </summary>
		public IPromptManager PromptManager { get; set; }

		public bool ShowMyView(IList<IDocumentInformation> documentInfo,
			IVaultSecurityInfo securityInfo,
			object application,
			object document,
			Dictionary<string, string> uiStringsXml)
		{
			return ShowMyViewDialog(documentInfo, securityInfo, application, document, uiStringsXml);
		}

		/// <summary>
		/// Set by CreateMyViewWindow to the view model when it is a PsViewModel, otherwise to null;
		/// myView_Closing reads it.
		/// </summary>
		public object ViewModel { get; private set; }

		public bool ShowMyViewDialog(IList<IDocumentInformation> documentInfo,
			IVaultSecurityInfo securityInfo,
			object application,
			object document,
			Dictionary<string, string> uiStringsXml)
		{
			var vaultServices = new VaultServices(securityInfo);
			var vm = GetViewModel(documentInfo, uiStringsXml, vaultServices);
			// In edit mode the category is looked up from the first document's file name, so
			// documentInfo must then hold at least one entry.
			if (vm is MainViewModel mainViewModel && mainViewModel.EditMode)
				mainViewModel.DynamicPropertiesCategory = vaultServices.GetCategoryByFileName(documentInfo[0].Handler.FileName);

			// These variables are set before CommonShowDialog so that they already exist when
			// window creation runs the InitializeWindow script.
			vm.Runspace.SessionStateProxy.SetVariable("Vault", vaultServices.VaultWebServiceManager);
			vm.Runspace.SessionStateProxy.SetVariable("VaultConnection", vaultServices.Connection);

			// Exposes the WPF Visibility values as plain variables so scripts can assign them
			// without naming the enum.
			vm.Runspace.SessionStateProxy.SetVariable("visible", Visibility.Visible);
			vm.Runspace.SessionStateProxy.SetVariable("hidden", Visibility.Hidden);
			vm.Runspace.SessionStateProxy.SetVariable("collapsed", Visibility.Collapsed);

			vm.Runspace.SessionStateProxy.SetVariable("Application", application);
			vm.Runspace.SessionStateProxy.SetVariable("Document", document);

			var result = CommonShowDialog(vm);
			return result;
		}

		/// <summary>
		/// The view model of the dialog kind; the derived dialogs give theirs.
		/// </summary>
		protected virtual PsViewModel GetViewModel(IList<IDocumentInformation> documentInfo, Dictionary<string, string> uiStringsXml, IVaultServices vaultServices)
		{
			return new MainViewModel(documentInfo,
				uiStringsXml,
				new DynamicProperties(new DsXmlLoader(Path.Combine(VdsConfigurationManager.GetConfigurationDirectory(), _settings.DynamicPropertiesXml))),
				vaultServices);
		}

		/// <summary>
		/// Returns true only if the window closed with DialogResult true. Closing without setting
		/// it, or with false, gives false, and so does the XAML error window, which never sets it.
		/// </summary>
		protected virtual bool CommonShowDialog(object viewModel)
		{
			var result = false;
			try
			{
				var myViewDialog = CreateMyViewWindow(viewModel);
				myViewDialog.ShowDialog();
				result = myViewDialog.DialogResult.HasValue && myViewDialog.DialogResult.Value;
			}
			finally
			{
			}

			return result;
		}

		/// <summary>
		/// Only a close carrying DialogResult true is checked. The view model's OnSessionEnding
		/// result becomes the Cancel flag, so a true result keeps the window open.
		/// </summary>
		protected void myView_Closing(object sender, CancelEventArgs e)
		{
			var dsWindow = (DSWindow)sender;
			if (dsWindow.DialogResult != true) return;
			var vm = ViewModel as IMainViewModel;
			if (vm != null)
				e.Cancel = vm.OnSessionEnding(sender, e);
		}

        protected Window CreateMyViewWindow(object viewModel)
		{
			Window myView = null;
			var fileName = GetXamlFileName();
            try
            {
                // Parses the XAML file into a DSWindow; malformed XAML raises the
                // XamlParseException caught below.
                myView = XamlObjectsFactory.CreateXamlObject<DSWindow>(fileName, new FileImpl(), new XamlReaderImpl());
                var psViewModel = viewModel as PsViewModel;
                myView.DataContext = viewModel;
                if (psViewModel != null)
                {
                    // The window is published under two names, and DataContext is set, before
                    // InitializeWindow runs.
                    psViewModel.Runspace.SessionStateProxy.SetVariable("MyViewWindow", myView);
                    psViewModel.Runspace.SessionStateProxy.SetVariable("dsWindow", myView);
                    psViewModel.PsCmd["InitializeWindow"].Execute(null);
                }
                // Only a view model that implements IMainViewModel can veto the closing.
                ViewModel = psViewModel;
                // Only a successfully parsed window gets this handler.
                myView.Closing += myView_Closing;

            }
            catch (XamlParseException ex)
            {
                // On a parse failure this tool window shows the error for the file instead.
                // ViewModel is not updated, and the window has no closing handler.
                var errorReporter = new ErrorReporter();
                myView = new Window
                {
                    Height = 360,
                    Width = 600,
                    WindowStyle = WindowStyle.ToolWindow,
                    Topmost = true,
                    Content = errorReporter.GetErrorControl(ex, fileName)
                };
            }
			return myView;
		}

		/// <summary>
		/// Derived dialogs override this to use their own XAML. The configuration manager prefers
		/// the file in the configured views directory.
		/// </summary>
		public virtual string GetXamlFileName()
		{
			var xamlFileName = VdsConfigurationManager.GetConfigurationFile(_settings.MainWindowFile);
			return xamlFileName;
		}

	}
}
