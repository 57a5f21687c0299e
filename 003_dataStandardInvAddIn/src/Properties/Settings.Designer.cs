namespace dataStandard.InvAddIn.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Inventor.cfg")]
        public string ConfigurationFile {
            get {
                return ((string)(this["ConfigurationFile"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%CommonAppDataFolder%\\Autodesk\\Vault 2024\\Extensions\\DataStandard\\CAD\\Configurati" +
            "on")]
        public string ConfigurationDirectory {
            get {
                return ((string)(this["ConfigurationDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("%CommonAppDataFolder%\\Autodesk\\Vault 2024\\Extensions\\DataStandard\\{0}\\UIStrings." +
            "xml")]
        public string DataStandardDirectory {
            get {
                return ((string)(this["DataStandardDirectory"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string EnableVaultNumSchemeForCmds {
            get {
                return ((string)(this["EnableVaultNumSchemeForCmds"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute(@"
                AssemblyBonusTools_AddPartCmd, AssemblyBonusTools_AddAssemblyCmd,
                Factory.AssetBuilder.AssetEditSave, Factory.AssetBuilder.FinishPublisher, Factory.AssetBuilder.GenerateFromModel,
                AFG_CMD_ChangeProfile,
                AssemblyMirrorComponentCmd
              ")]
        public string DisableVdsForCmds {
            get {
                return ((string)(this["DisableVdsForCmds"]));
            }
        }
    }
}
