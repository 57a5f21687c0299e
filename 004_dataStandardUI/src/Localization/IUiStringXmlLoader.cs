/*
 * Exposes a getter-only LINQ to XML document for UI strings.
 */
using System.Xml.Linq;

namespace dataStandard.UI.Localization
{
    public interface IUiStringXmlLoader
    {
        System.Xml.Linq.XDocument XDocument { get; }
    }
}
