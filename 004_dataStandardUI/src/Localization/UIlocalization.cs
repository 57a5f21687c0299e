/*
 * Builds a lookup from ID to text for every UIString element of the given XML document, on first
 * read, and reuses it afterward.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.UI.Localization
{
    public class UIlocalization:IUIlocalization
    {
        private Dictionary<string, string> _uiString;
        private readonly XDocument _xDocument;

        public UIlocalization(XDocument xDocument)
        {
            _xDocument = xDocument;
        }

        public Dictionary<string, string> UIString 
        { 
            get
            {
                if(_uiString != null)
                    return _uiString;

                // Each element's ID attribute is the key and its text the value. A missing or
                // duplicate ID makes ToDictionary throw, and the cache then stays null.
                return _uiString = _xDocument.Descendants("UIString").ToDictionary(a => (string)a.Attribute("ID"), a => (string)a);

            }


        }
    }
}
