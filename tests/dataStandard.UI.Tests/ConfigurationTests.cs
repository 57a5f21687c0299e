/*
 * Checks that the configuration manager resolves layout files, the configuration directory and the
 * PowerShell add-in directories from settings served by a dictionary instead of the config file.
 * The test writes MyView.xaml into a temporary folder and expects that file to come from the
 * configured ViewsDirectory. It expects SaveCopyAs.xaml, which it never writes there, to resolve
 * under the default CAD folder in common application data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace dataStandard.UI.Tests
{
    public class ConfigurationTests
    {
        /// <summary>
        /// The settings as the library's config file would give them.
        /// </summary>
        private class ConfiguredSettings : MyViewSettings
        {
            /// <summary>
            /// Lookups use the dictionary indexer, so a setting name missing from it throws
            /// KeyNotFoundException instead of returning null.
            /// </summary>
            private readonly Dictionary<string, string> _values;

            public ConfiguredSettings(Dictionary<string, string> values)
            {
                _values = values;
            }

            /// <summary>
            /// Only the two keys the test passes in exist here; any other setting the manager reads
            /// would throw.
            /// </summary>
            public override string GetConfigSetting(string sName)
            {
                return _values[sName];
            }
        }

        [Fact]
        public void FindsTheLayoutsInTheConfiguredFolderAndFallsBackToTheDefaultPerFile()
        {
            using (var vault = new TestVault())
            {
                System.IO.File.WriteAllText(Path.Combine(vault.WorkingFolder, "MyView.xaml"), "<DSWindow />");
                Directory.CreateDirectory(Path.Combine(vault.WorkingFolder, "addins"));
                var settings = new ConfiguredSettings(new Dictionary<string, string>
                {
                    { "ViewsDirectory", vault.WorkingFolder },
                    { "AddinDirectory", Path.Combine(vault.WorkingFolder, "addins") }
                });
                var manager = new VdsConfigurationManager(settings, new FileImpl());
                // Expected default folder, built with a trailing backslash so "Configuration" and
                // "addins" can be appended by plain concatenation.
                var cadFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\Autodesk\Vault 2024\Extensions\DataStandard\CAD\";

                Assert.Equal(Path.Combine(vault.WorkingFolder, "MyView.xaml"), manager.GetConfigurationFile(settings.MainWindowFile));
                Assert.Equal(Path.Combine(cadFolder + "Configuration", "SaveCopyAs.xaml"), manager.GetSaveCopyAsFullFileName());
                Assert.Equal(vault.WorkingFolder, manager.GetConfigurationDirectory());
                // Expected order is the default add-in folder first, then the configured
                // AddinDirectory.
                Assert.Equal(new[] { cadFolder + "addins", Path.Combine(vault.WorkingFolder, "addins") }, manager.GetPowershellAddinDirectories());
            }
        }
    }
}
