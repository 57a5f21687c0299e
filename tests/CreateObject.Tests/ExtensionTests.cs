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
