/*
 * Holds the UI string table for the whole process. A lazily created single instance is handed a
 * loader and wraps the loader's XML document in a UIlocalization, which the numbering-field
 * validation reads through Instance.
 */
using System;
using System.Xml.Linq;
using log4net;
using System.Reflection;

namespace dataStandard.UI.Localization
{
    public class UILocalizationBuilder
    {
        /// <summary>
        /// Lazy with a factory uses its default thread-safe mode, so concurrent first reads of
        /// Instance still build only one builder.
        /// </summary>
        private static readonly Lazy<UILocalizationBuilder> _instance =
             new Lazy<UILocalizationBuilder>(
                 () => new UILocalizationBuilder());
        public static UILocalizationBuilder Instance => _instance.Value;
        static private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public IUIlocalization UIlocalization { get; private set; }

        /// <summary>
        /// A load or parse failure is logged and swallowed. UIlocalization then keeps its previous
        /// value, which is null if nothing ever loaded, so readers must null-check it.
        /// </summary>
        public void LoadStringXml(IUiStringXmlLoader uiStringXmlLoader)
        {
            try
            {
                XDocument xDocument = uiStringXmlLoader.XDocument;
                UIlocalization = new UIlocalization(           xDocument);
    
            }
            catch (Exception exc)
            {
                log.Error(exc);
            }
            

        }

    }
}
