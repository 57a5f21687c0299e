using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common;
using Common.Powershell;
using Common.Vault;
using CreateObject.Dialogs.FolderDialogs;
using CreateObject.Dialogs.ObjectDialogs;

namespace CreateObject
{
    /// <summary>
    /// The class the PDM desktop client loads: registers the services the dialogs read, keeps the
    /// web-service facade of the signed-in session, and gives the client the commands that open
    /// the edit-folder, create-custom-object and edit-custom-object dialogs on the selection.
    /// </summary>
    public class CreateObjectExtension : IExplorerExtension
    {
        public void OnStartup(IApplication application)
        {
            RegisterConfiguration();
            RegisterUiServices();
        }

        /// <summary>
        /// The settings file beside this assembly names the configuration folders.
        /// </summary>
        private static void RegisterConfiguration()
        {
            var settings = new DsSettings(Assembly.GetExecutingAssembly().Location + ".config");
            ServiceLocator.Instance.Register<IVdsConfigurationPath>(new VdsConfigurationManager(settings, FsUtils.Instance));
        }

        private static void RegisterUiServices()
        {
            ServiceLocator.Instance.Register<IMessageBoxService>(new MessageBoxService());
            ServiceLocator.Instance.Register<IErrorReporter>(new ErrorReporter());
        }

        public void OnLogOn(IApplication application)
        {
            VaultServices.Instance = new VaultServices(application);
        }

        public void OnLogOff(IApplication application)
        {
            VaultPowerShell.Instance().CleanRunspace();
            VaultServices.Instance = null;
        }

        /// <summary>
        /// The command sites and commands stand in the menu file of the menus folder that the
        /// settings name; each command opens the dialog the file names for it. The client asks for
        /// them before start-up, so the configuration is registered here first.
        /// </summary>
        public IEnumerable<CommandSite> CommandSites()
        {
            RegisterConfiguration();
            var menus = XDocument.Load(ServiceLocator.Instance.Get<IVdsConfigurationPath>().GetMenuDirectoryFile(MenuFile));
            return menus.Root.Elements("CommandSite").Select(siteElement =>
            {
                var site = new CommandSite((string)siteElement.Attribute("Id"), (string)siteElement.Attribute("Label")) { Location = ((string)siteElement.Attribute("Location")).ToCommandSiteLocation() };
                foreach (var command in siteElement.Elements("Command"))
                    site.AddCommand(Command(command));
                return site;
            }).ToList();
        }

        private const string MenuFile = "Menus.xml";

        private static readonly Dictionary<string, System.Action<ISelection>> Dialogs = new Dictionary<string, System.Action<ISelection>>
        {
            ["EditFolderDialog"] = selection => new EditFolderDialog(null, selection.Id).Execute(),
            ["CreateCustomObjectDialog"] = selection => new CreateCustomObjectDialog(VaultServices.Instance.GetCustomEntityById(selection.Id).CustEntDefId).Execute(),
            ["EditCustomObjectDialog"] = selection => new EditCustomObjectDialog(selection.Id).Execute(),
        };

        private static CommandItem Command(XElement element)
        {
            var command = new CommandItem((string)element.Attribute("Id"), (string)element.Attribute("Label"))
            {
                NavigationTypes = new[] { ((string)element.Attribute("SelectionType")).ToSelectionTypeId() },
                PaintStyle = ((string)element.Attribute("PaintStyle")).ToPaintStyle()
            };
            var open = Dialogs[(string)element.Attribute("Dialog")];
            command.Execute += (sender, e) =>
            {
                var selection = e.Context.CurrentSelectionSet.FirstOrDefault();
                if (selection != null)
                    open(selection);
            };
            return command;
        }
    }
}
