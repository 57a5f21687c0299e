/*
 * Checks that VdsConfigurationManager finds configuration files in the views folder named by a
 * .NET application-settings file, and falls back to a Configuration folder for a file not there.
 */
using System.IO;
using Xunit;

namespace Common.Tests
{
    public class SettingsTests
    {
        /// <summary>
        /// The views folder comes from the settings file when the file is there, else from the default configuration folder.
        /// </summary>
        [Fact]
        public void ConfigurationFileIsFoundThroughTheSettingsFile()
        {
            var dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, "Folder.xaml"), "<Window/>");
            var config = Path.Combine(dir, "CreateObject.dll.config");
            // A minimal config that declares the CreateObject.Properties.Settings section and sets
            // only ViewsDirectory, to the temp folder.
            File.WriteAllText(config, "<configuration><configSections><sectionGroup name=\"applicationSettings\" type=\"System.Configuration.ApplicationSettingsGroup, System\">"
                + "<section name=\"CreateObject.Properties.Settings\" type=\"System.Configuration.ClientSettingsSection, System\"/></sectionGroup></configSections>"
                + "<applicationSettings><CreateObject.Properties.Settings><setting name=\"ViewsDirectory\" serializeAs=\"String\"><value>" + dir + "</value></setting>"
                + "</CreateObject.Properties.Settings></applicationSettings></configuration>");
            var paths = new VdsConfigurationManager(new DsSettings(config), FsUtils.Instance);

            Assert.Equal(Path.Combine(dir, "Folder.xaml"), paths.GetConfigurationFile("Folder.xaml"));
            // Other.xaml is not in the temp folder, so the path falls to the Configuration folder;
            // backslashes become the platform separator before the suffix is compared.
            Assert.EndsWith("Configuration" + Path.DirectorySeparatorChar + "Other.xaml", paths.GetConfigurationFile("Other.xaml").Replace('\\', Path.DirectorySeparatorChar));
            // MenusDirectory is absent from the file, and reading it throws rather than giving a
            // default.
            Assert.Throws<System.NullReferenceException>(() => new DsSettings(config).MenusDirectory);
        }
    }
}
