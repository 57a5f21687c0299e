/*
 * Loads the Inventor configuration file as an XML document on construction, with the configuration
 * manager resolving its location from the application settings.
 */
using log4net;
using System.Reflection;
using dataStandard.Interfaces.Interfaces;
using System.Xml;


namespace dataStandard.InvAddIn
{
    internal class SettingsDocument : XmlDocument
    {
        internal SettingsDocument()
        {
            IAppSettings settings = new UI.MyViewSettings();

            UI.VdsConfigurationManager cfg = new UI.VdsConfigurationManager(settings, new UI.FileImpl());

            string file = cfg.GetConfigurationFile(settings.InventorCfgFile);

            log.DebugFormat(@"File location: {0}", file);

            // Errors from Load are not caught here, so a missing or malformed file makes the
            // constructor throw.
            Load(file);

        }

        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    }
}
