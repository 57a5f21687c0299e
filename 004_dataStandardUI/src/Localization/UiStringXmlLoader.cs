/*
 * Loads the UI-string XML from the path given at construction the first time XDocument is read,
 * then returns that same cached document on every later read.
 */
using System.Xml.Linq;
using log4net;
using System.Reflection;

namespace dataStandard.UI.Localization
{
    public class UiStringXmlLoader  : IUiStringXmlLoader
    {        
        private readonly string _uiStringPath;
        static private ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private XDocument _xDocument;

        public UiStringXmlLoader(string uiStringPath)
        {
            _uiStringPath = uiStringPath;
        }

        public XDocument XDocument
        {
            get
            {
                if (_xDocument != null)
                    return _xDocument;
                // If loading throws, for example on a missing file, the field stays null, the
                // exception reaches the caller, and the next read tries again.
                _xDocument = XDocument.Load(_uiStringPath);
                return _xDocument;
            }
        }
    }
}
