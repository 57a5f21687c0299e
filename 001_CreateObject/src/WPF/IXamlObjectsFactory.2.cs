using System.Windows;

namespace CreateObject.WPF
{
    public interface IXamlObjectsFactory
    {
		/// <summary>
		/// The type argument is the expected root type of the parsed markup.
		/// </summary>
		TXamlType CreateXamlObjectFromFile<TXamlType>(string fileName);

		TXamlType CreateXamlObjectFromString<TXamlType>(string xamlString);
    }
}
