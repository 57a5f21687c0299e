/*
 * Supplies add-in paths and configuration file names. Each value is read from the
 * applicationSettings section of a config file beside the executing assembly, and the compiled-in
 * default settings are used when that read fails. Every public getter calls GetConfigSetting and
 * catches any exception, so a missing file, section or key yields the default instead of an error.
 * The explicit ISettings members expose the same values but are effectively read-only, because
 * their setters discard whatever is assigned.
 */
using System.Configuration;
using System.Reflection;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI.Properties;

namespace dataStandard.UI
{
    public class MyViewSettings : ISettings, IAppSettings
    {
        public string AddinDirectory
        {
            get
            {
                // Any failure in the lookup, including a missing key, falls through to the catch.
                try
                {
                    return GetConfigSetting( "AddinDirectory" );
                }
                catch
                {
                    return Settings.Default.AddinDirectory;
                }
            }
        }

        public string MainWindowFile
        {
            get
            {
                try
                {
                    return GetConfigSetting( "MainWindowFile" );
                }
                catch
                {
                    return Settings.Default.MainWindowFile;
                }
            }
        }

        public string ViewsDirectory
        {
            get
            {
                try
                {
                    return GetConfigSetting( "ViewsDirectory" );
                }
                catch
                {
                    return Settings.Default.ViewsDirectory;
                }
            }
        }

        /// <summary>
        /// Reachable only through IAppSettings, or through ISettings, which casts to it.
        /// </summary>
        string IAppSettings.DynamicPropertiesXml
        {
            get
            {
                try
                {
                    return GetConfigSetting( "DynamicPropertiesXml" );
                }
                catch
                {
                    return Settings.Default.DynamicPropertiesXml;
                }
            }
        }

        string ISettings.AddinDirectory
        {
            get => AddinDirectory;
            // Assignments are ignored, and the next get reads the config again.
            set { }
        }

        string ISettings.DynamicPropertiesXml
        {
            get => ( ( IAppSettings )this ).DynamicPropertiesXml;
            set { }
        }

        string ISettings.MainWindowFile
        {
            get => MainWindowFile;
            set { }
        }

        string ISettings.ViewsDirectory
        {
            get => ViewsDirectory;
            set { }
        }

        /// <summary>
        /// Virtual, so a derived class can replace the lookup and every getter will use the
        /// replacement. The config path is the assembly path with .config appended, for example
        /// X.dll becomes X.dll.config. The file is opened again on each call.
        /// </summary>
        public virtual string GetConfigSetting( string sName )
        {
            var configFile = new ExeConfigurationFileMap
            {
                ExeConfigFilename = Assembly.GetExecutingAssembly().Location + ".config"
            };
            System.Configuration.Configuration config = ConfigurationManager.OpenMappedExeConfiguration( configFile, ConfigurationUserLevel.None );
            // If the group, section or setting is absent, a null reference throws here or below,
            // and the calling getter catches it.
            ConfigurationSectionGroup appSettings = config.GetSectionGroup( "applicationSettings" );
            var clientSettingsSection = ( ClientSettingsSection )appSettings.Sections.Get( "dataStandard.UI.Properties.Settings" );
            // Returns the inner text of the setting's value element, which is its serialized form.
            return clientSettingsSection.Settings.Get( sName ).Value.ValueXml.InnerText;
        }

        public string AutoCadCfgFile
        {
            get
            {
                try
                {
                    // The config key is AutoCadCfg, without the File suffix that the property name
                    // has.
                    return GetConfigSetting( "AutoCadCfg" );
                }
                catch
                {
                    return Settings.Default.AutoCadCfg;
                }
            }
        }

        public string InventorCfgFile
        {
            get
            {
                try
                {
                    return GetConfigSetting( "InventorCfg" );
                }
                catch
                {
                    return Settings.Default.InventorCfg;
                }
            }
        }
    }
}
