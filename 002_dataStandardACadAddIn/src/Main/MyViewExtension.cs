using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;
using dataStandard.ACadAddIn.AutoCadHelpers;
using dataStandard.ACadAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.Localization;
using log4net;

[assembly: ExtensionApplication(typeof(dataStandard.ACadAddIn.Main.MyViewExtension))]

namespace dataStandard.ACadAddIn.Main
{
    /// <summary>
    /// Loaded by the 2D CAD program: loads the UI strings, gives every drawing its dictionary
    /// updater and check-in listener, and lets the add-in's SAVE and QSAVE take the place of the
    /// program's.
    /// </summary>
    public class MyViewExtension : IExtensionApplication
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public void Initialize()
        {
            AssemblyResolver.Add();
            LoadUiStrings();
            foreach (Document document in Application.DocumentManager)
                AddDocumentHandlers(document);
            Application.DocumentManager.DocumentCreated += (sender, e) => AddDocumentHandlers(e.Document);
            try
            {
                new UnmanagedACad().UndefineOriginalSaveCommand();
            }
            catch (System.Exception ex)
            {
                log.Error("The original save commands could not be undefined", ex);
            }
        }

        public void Terminate()
        {
            try
            {
                new UnmanagedACad().RedefineOriginalSaveCommand();
            }
            catch (System.Exception ex)
            {
                log.Error("The original save commands could not be redefined", ex);
            }
        }

        /// <summary>
        /// The strings of the current UI culture, in the culture's folder beside the CAD folder of
        /// the configuration.
        /// </summary>
        private static void LoadUiStrings()
        {
            var configurationDirectory = new VdsConfigurationManager(new MyViewSettings(), new FileImpl()).GetConfigurationDirectory();
            var uiStrings = Path.Combine(configurationDirectory, "..", "..", CultureInfo.CurrentUICulture.Name, "UIStrings.xml");
            UILocalizationBuilder.Instance.LoadStringXml(new UiStringXmlLoader(uiStrings));
        }

        private static void AddDocumentHandlers(Document document)
        {
            new DsInternalDictionaryUpdater(document);
            new VaultCheckInCallerListener(document);
        }
    }
}
