using System;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Common;
using Xunit;

namespace CreateObject.Tests
{
    public class ExtensionTests
    {
        [Fact]
        public void ExtensionGivesTheDialogCommandsForTheirSelectionTypes()
        {
            var sites = new CreateObjectExtension().CommandSites().ToList();

            Assert.Equal(CommandSiteLocation.FolderContextMenu, sites[0].Location);
            Assert.Equal(new[] { "CreateObject.EditFolder" }, sites[0].Commands.Select(c => c.Id));
            Assert.Equal(SelectionTypeId.Folder, sites[0].Commands[0].NavigationTypes.Single());
            Assert.Equal(new[] { "CreateObject.CreateCustomObject", "CreateObject.EditCustomObject" }, sites[1].Commands.Select(c => c.Id));
            Assert.All(sites[1].Commands, c => Assert.Equal("CUSTENT", c.NavigationTypes.Single().EntityClassSubType));
        }

        /// <summary>
        /// Each command opens its dialog on the selected object: the dialog reads the object and
        /// builds its properties, up to the view model, where WPF and PowerShell stop it here.
        /// The extension's log-on is not run (its facade shows a WPF message box on failure), so
        /// the facade is the test server's.
        /// </summary>
        [Theory]
        [InlineData("CreateObject.EditFolder", "FLDR", "EditFolderDialog")]
        [InlineData("CreateObject.CreateCustomObject", "CUSTENT", "CreateCustomObjectDialog")]
        [InlineData("CreateObject.EditCustomObject", "CUSTENT", "EditCustomObjectDialog")]
        public void CommandReachesItsDialogWithTheSelection(string commandId, string typeId, string dialog)
        {
            var server = new TestServer();
            var host = new ExplorerHost();
            Record.Exception(() => host.Load(new CreateObjectExtension()));
            var id = typeId == "FLDR" ? server.Folder.Id : server.Task.Id;

            var stopped = Record.Exception(() => host.RunCommand(commandId, new SelectionTypeId(typeId), id));
            var wrongObject = Record.Exception(() => host.RunCommand(commandId, new SelectionTypeId(typeId), 999999));

            Assert.Contains(dialog + ".InitializeProperties", stopped.StackTrace);
            Assert.IsType<System.Web.Services.Protocols.SoapException>(wrongObject);
        }

        /// <summary>
        /// The settings file shipped beside the assembly names the configuration folders.
        /// </summary>
        [Fact]
        public void ShippedSettingsFileNamesTheConfigurationFolders()
        {
            var settings = new DsSettings(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateObject.dll.config"));

            Assert.EndsWith(@"Vault.Custom\Configuration", settings.ViewsDirectory);
            Assert.EndsWith(@"addinVault\Menus", settings.MenusDirectory);
        }
    }
}
