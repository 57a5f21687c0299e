using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Xunit;

namespace CreateObject.Tests
{
    public class ExtensionTests
    {
        /// <summary>
        /// Each command opens its dialog on the selected object: the dialog reads the object and
        /// builds its properties, up to the view model, where WPF and PowerShell stop it here.
        /// The extension's log-on is not run (its facade shows a WPF message box on failure), so
        /// the facade is the test server's. The command is the one the shipped menu file defines,
        /// found through the settings file beside the assembly.
        /// </summary>
        [Theory]
        [InlineData("CreateObject.EditFolder", "FLDR", "EditFolderDialog")]
        [InlineData("CreateObject.CreateCustomObject", "CUSTENT", "CreateCustomObjectDialog")]
        [InlineData("CreateObject.EditCustomObject", "CUSTENT", "EditCustomObjectDialog")]
        public void CommandReachesItsDialogWithTheSelection(string commandId, string typeId, string dialog)
        {
            var menu = XDocument.Load(PointMenusAtShippedFolder()).Descendants("Command").Single(c => (string)c.Attribute("Id") == commandId);
            var server = new TestServer();
            var host = new ExplorerHost();
            Record.Exception(() => host.Load(new CreateObjectExtension()));
            var id = typeId == "FLDR" ? server.Folder.Id : server.Task.Id;

            var stopped = Record.Exception(() => host.RunCommand(commandId, new SelectionTypeId(typeId), id));
            var wrongObject = Record.Exception(() => host.RunCommand(commandId, new SelectionTypeId(typeId), 999999));

            Assert.Equal((string)menu.Attribute("Label"), host.Commands.Single(c => c.Id == commandId).Label);
            Assert.Equal(dialog, (string)menu.Attribute("Dialog"));
            Assert.Contains(dialog + ".InitializeProperties", stopped.StackTrace);
            Assert.IsType<System.Web.Services.Protocols.SoapException>(wrongObject);
        }

        /// <summary>
        /// The installation's part: the MenusDirectory setting beside the assembly names the shipped
        /// menus folder, which the build copies beside the tests. Returns the menu file.
        /// </summary>
        private static string PointMenusAtShippedFolder()
        {
            var settingsFile = typeof(CreateObjectExtension).Assembly.Location + ".config";
            var settings = XDocument.Load(settingsFile);
            var menusDirectory = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Vault.Custom", "addinVault", "Menus");
            settings.Descendants("setting").Single(s => (string)s.Attribute("name") == "MenusDirectory").Element("value").Value = menusDirectory;
            settings.Save(settingsFile);
            return Path.Combine(menusDirectory, "Menus.xml");
        }
    }
}
