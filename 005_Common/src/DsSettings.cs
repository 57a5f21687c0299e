/*
 * Reads named string values from the applicationSettings group of a chosen exe-style config file
 * and exposes four of them as directory properties. Every lookup goes through GetConfigSetting,
 * which reopens and parses the file on each call, so no value is cached. Each directory property
 * logs an error and rethrows when the lookup fails, which leaves the choice of a fallback to the
 * caller.
 */
using System.Configuration;
using System.Reflection;
using log4net;
using System;
using System.Runtime.CompilerServices;
using Common;

namespace Common
{
    public class DsSettings : IAppSettings
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        readonly string _configFileName;

        public DsSettings(string configFileName)
        {
            _configFileName = configFileName;
        }

        /// <summary>
        /// Virtual, so a subclass can supply values without a config file, and all four directory
        /// properties pick that up.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual string GetConfigSetting(string sName)
        {
            // Mapping the file explicitly lets any config path be read, not just the running
            // executable's own config.
            var map = new ExeConfigurationFileMap {ExeConfigFilename = _configFileName};
            var config = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None);
            var group = config.GetSectionGroup("applicationSettings");
            // A missing section group, section or setting makes this chain throw (null reference
            // or invalid cast), which the properties below log and rethrow.
            var clientSettingsSection = (ClientSettingsSection) group.Sections.Get("CreateObject.Properties.Settings");
            // The result is the raw inner text of the setting's value element, so placeholders
            // such as %CommonAppDataFolder% come back unexpanded.
            return clientSettingsSection.Settings.Get(sName).Value.ValueXml.InnerText;
        }

        public string ViewsDirectory
        {
            get
            {
                try
                {
                    return GetConfigSetting("ViewsDirectory");
                }
                catch (Exception)
                {
                    log.Error("Failed to retrieve Configuration Directory");
                    // A bare throw keeps the original exception and its stack trace for the
                    // caller.
                    throw;
                }
            }
        }

        public string AddinDirectory
        {
            get
            {
                try
                {
                    return GetConfigSetting("AddinDirectory");
                }
                catch (Exception)
                {
                    log.ErrorFormat("Failed to retrieve addin Directory.");
                    throw;
                }
            }
        }

        public string VaultDirectory
        {
            get
            {
                try
                {
                    return GetConfigSetting("VaultDirectory");
                }
                catch (Exception)
                {
                    log.Error("Failed to retrieve Vault Directory");
                    throw;
                }
            }
        }


        public string ConfigFilename{
            get; 
            set;
        }

        public string MenusDirectory {
            get
            {
                try
                {
                    return GetConfigSetting("MenusDirectory");
                }
                catch (Exception)
                {
                    log.ErrorFormat("Failed to retrieve Menus Directory");
                    throw;
                }
            }
        }
    }
}
