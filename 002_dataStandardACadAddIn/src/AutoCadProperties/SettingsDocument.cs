/*
 * Loads an XML settings document at construction time. The path comes from the configuration
 * manager, which resolves the AutoCAD configuration file name taken from the view settings;
 * XmlDocument.Load throws if the file is missing or malformed.
 */
using dataStandard.UI;
using dataStandard.Interfaces.Interfaces;
using log4net;
using System.Reflection;
using System.Xml;

namespace dataStandard.ACadAddIn.AutoCadProperties
{
    internal class SettingsDocument : XmlDocument
    {
        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        internal SettingsDocument()
        {
            IAppSettings setting = new MyViewSettings();
            VdsConfigurationManager configMan = new VdsConfigurationManager(setting, new FileImpl());
            string strSetFile = configMan.GetConfigurationFile(setting.AutoCadCfgFile);
            log.DebugFormat("File location: {0}", strSetFile);
            Load(strSetFile);
        }
    }
}
