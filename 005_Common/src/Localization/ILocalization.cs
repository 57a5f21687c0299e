/*
 * Declares a dictionary built from an element name and an attribute name, and an XML loader that
 * returns an XDocument and has an existence check.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Common.Localization
{
    public interface ILocalization
    {
        Dictionary<string, string> ToDictionary(string elementName, string attributeName);
    }

    public interface IXmlLoader
    {
        XDocument GetXDocument();
        bool Exists();
    }
}
