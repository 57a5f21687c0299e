/*
 * Provides read-only, application-scoped settings whose values come from the applicationSettings
 * section of the assembly's config file. Where the file has no value, each property falls back to
 * its DefaultSettingValue. There are no setters, so nothing can change these values at run time
 * through this class. All reads go through the shared Default instance.
 */
namespace dataStandard.UI.Properties
{
    /// <summary>
    /// Defaults of the settings in the applicationSettings section of dataStandard.UI.dll.config.
    /// </summary>
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so reads from several threads are serialized; the single
        /// instance is created when the type is first used.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Each getter returns the stored string as is, so tokens such as %installdir% come back
        /// unexpanded.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%installdir%\\addins")]
        public string AddinDirectory
        {
            get { return ((string)(this["AddinDirectory"])); }
        }

        /// <summary>
        /// The default is a path under the common application data folder, and its
        /// %CommonAppDataFolder% token is also returned unexpanded.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%CommonAppDataFolder%\\Autodesk\\Vault 2024\\Extensions\\DataStandard\\CAD\\Configuration")]
        public string ViewsDirectory
        {
            get { return ((string)(this["ViewsDirectory"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MyView.xaml")]
        public string MainWindowFile
        {
            get { return ((string)(this["MainWindowFile"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("DynamicProperties.xml")]
        public string DynamicPropertiesXml
        {
            get { return ((string)(this["DynamicPropertiesXml"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("AutoCad.cfg")]
        public string AutoCadCfg
        {
            get { return ((string)(this["AutoCadCfg"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Inventor.cfg")]
        public string InventorCfg
        {
            get { return ((string)(this["InventorCfg"])); }
        }
    }
}
