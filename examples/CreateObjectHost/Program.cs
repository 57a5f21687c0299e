using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using CreateObject;
using PdmServer.Store;

namespace CreateObjectHost
{
    /// <summary>
    /// Does the PDM desktop client's part for the data-standard dialogs: a server with a folder and
    /// a custom object and their categories, the extension loaded, a log-on, and each command run on
    /// its selection. The dialogs are WPF windows; where WPF is missing the step says so and the
    /// next one runs.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var connection = new Connection("localhost", "Vault", 1, "Administrator");
            var store = connection.WebServiceManager.Store;
            var description = store.AddPropertyDefinition("Description", "Description", DataType.String, "", "FLDR", "CUSTENT");
            var project = store.AddCategory("Project", "FLDR");
            store.AddBehavior(project.Id, "UserDefinedProperty", description.Id, "Description");
            var task = store.AddCategory("Task", "CUSTENT");
            store.AddBehavior(task.Id, "UserDefinedProperty", description.Id, "Description");
            var folder = connection.WebServiceManager.DocumentService.AddFolder("Projects", store.Root.Id, false);
            var definition = store.AddCustomEntityDefinition("Task", "Task", "Tasks");
            var entity = connection.WebServiceManager.CustomEntityService.AddCustomEntity(definition.Id, "T-1");

            PointMenusAtShippedFolder();
            var host = new ExplorerHost();
            Step("Load the extension", () => host.Load(new CreateObjectExtension()));
            foreach (var command in host.Commands)
                Console.WriteLine("  command " + command.Id + " \"" + command.Label + "\" on " + string.Join(", ", Array.ConvertAll(command.NavigationTypes, t => t.EntityClassSubType)));
            Step("Log on", () => host.LogOn(connection));
            Step("Edit folder " + folder.FullName, () => host.RunCommand("CreateObject.EditFolder", SelectionTypeId.Folder, folder.Id));
            Step("New custom object like " + entity.Name, () => host.RunCommand("CreateObject.CreateCustomObject", new SelectionTypeId("CUSTENT"), entity.Id));
            Step("Edit custom object " + entity.Name, () => host.RunCommand("CreateObject.EditCustomObject", new SelectionTypeId("CUSTENT"), entity.Id));
            Step("Log off", host.LogOff);
        }

        /// <summary>
        /// Names the menus folder (shipped in Vault.Custom, copied beside the assembly by the build)
        /// in the settings file beside CreateObject.dll, as an installation does.
        /// </summary>
        private static void PointMenusAtShippedFolder()
        {
            var settingsFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateObject.dll.config");
            var settings = XDocument.Load(settingsFile);
            settings.Descendants("setting").Single(s => (string)s.Attribute("name") == "MenusDirectory").Element("value").Value =
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Vault.Custom", "addinVault", "Menus");
            settings.Save(settingsFile);
        }

        private static void Step(string name, Action step)
        {
            Console.WriteLine(name);
            try
            {
                step();
                Console.WriteLine("  done");
            }
            catch (Exception ex)
            {
                Console.WriteLine("  stopped in " + ex.TargetSite?.DeclaringType?.Name + "." + ex.TargetSite?.Name + ": " + ex.GetType().Name + ": " + ex.Message);
            }
        }
    }
}
