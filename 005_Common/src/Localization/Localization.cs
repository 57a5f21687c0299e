/*
 * Turns an XML document into a lookup from one attribute of the named elements to their text,
 * built once and then reused.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Common;

namespace Common.Localization
{
    public class Localization : ILocalization
    {
        private Dictionary<string, string> dictionary;
        private readonly XDocument _xDocument;

        public Localization(XDocument xDocument)
        {
            _xDocument = xDocument;
        }

        public Dictionary<string, string> ToDictionary(string elementName, string attributeName)
        {
            // Only the first call builds the dictionary; later calls return it whatever names they
            // pass.
            if (dictionary != null)
            {
                return dictionary;
            }
            dictionary = new Dictionary<string, string>();
            foreach (var e in _xDocument.Descendants(elementName))
            {
                var xAttribute = e.Attribute(attributeName);
                // Elements without the attribute are skipped and the first of any duplicate keys
                // wins; e.g. <UIString ID="1">Save</UIString> maps "1" to "Save".
                if (xAttribute != null && !dictionary.ContainsKey(xAttribute.Value))
                    dictionary.Add(xAttribute.Value, e.Value);
            }
            return dictionary;
        }
    }
}
