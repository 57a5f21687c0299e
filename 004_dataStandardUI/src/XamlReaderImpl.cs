using System.Diagnostics.CodeAnalysis;
using System.Windows.Markup;

namespace dataStandard.UI
{
    [ExcludeFromCodeCoverage]
    internal class XamlReaderImpl : IXamlReader
    {
        /// <summary>
        /// The warm-up control is parsed again on every call, not just the first one.
        /// </summary>
        public object Parse( string xamlString )
        {
            // Parse a simple control first so the presentation theme styles are loaded before the actual content.
            XamlReader.Parse( "<TextBox xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' IsReadOnly='True' />" ); 

            return XamlReader.Parse( xamlString );
        }
    }
}
