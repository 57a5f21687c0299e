using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        internal static readonly SelectionTypeId CustomObject = new SelectionTypeId("CUSTENT");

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

        public IEnumerable<CommandSite> CommandSites()
        {
            var editFolder = Command("CreateObject.EditFolder", "Edit Folder...", SelectionTypeId.Folder,
                selection => new EditFolderDialog(null, selection.Id).Execute());
            var createCustomObject = Command("CreateObject.CreateCustomObject", "New Custom Object...", CustomObject,
                selection => new CreateCustomObjectDialog(VaultServices.Instance.GetCustomEntityById(selection.Id).CustEntDefId).Execute());
            var editCustomObject = Command("CreateObject.EditCustomObject", "Edit Custom Object...", CustomObject,
                selection => new EditCustomObjectDialog(selection.Id).Execute());

            var folderMenu = new CommandSite("CreateObject.FolderContextMenu", "Data Standard") { Location = CommandSiteLocation.FolderContextMenu };
            folderMenu.AddCommand(editFolder);
            var customObjectMenu = new CommandSite("CreateObject.CustomObjectContextMenu", "Data Standard") { Location = new CommandSiteLocation("CustomEntityContextMenu", CommandSiteLocationType.ContextMenu) };
            customObjectMenu.AddCommand(createCustomObject);
            customObjectMenu.AddCommand(editCustomObject);
            return new[] { folderMenu, customObjectMenu };
        }

        private static CommandItem Command(string id, string label, SelectionTypeId typeId, System.Action<ISelection> open)
        {
            var command = new CommandItem(id, label) { NavigationTypes = new[] { typeId } };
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
