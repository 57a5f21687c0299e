/*
 * Declares parsing of a XAML string into an untyped object result.
 */
using System.Security;

namespace dataStandard.UI
{
    public interface IXamlReader
    {
        object Parse(string xamlString);
    }
}
