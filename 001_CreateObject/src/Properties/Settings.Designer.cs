namespace CreateObject.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0.0")]
    public sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default => defaultInstance;

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault.Custom\addinVault")]
        public string AddinDirectory
            => ((string)(this[nameof(AddinDirectory)]));

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault.Custom\Configuration")]
        public string ViewsDirectory
            => ((string)(this[nameof(ViewsDirectory)]));

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault.Custom\")]
        public string VaultDirectory
            => ((string)(this[nameof(VaultDirectory)]));

        [global::System.Configuration.ApplicationScopedSettingAttribute(), global::System.Diagnostics.DebuggerNonUserCodeAttribute(), global::System.Configuration.DefaultSettingValueAttribute(@"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault.Custom\addinVault\Menus")]
        public string MenusDirectory
            => ((string)(this[nameof(MenusDirectory)]));
    }
}
