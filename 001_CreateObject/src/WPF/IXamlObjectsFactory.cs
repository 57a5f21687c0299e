using System.Windows;

namespace CreateObject.WPF
{
    /// <summary>
    ///     Interface IXamlObjectsFactory
    ///     Create XamlObject from File or from XamlString.
    /// </summary>
    public interface IXamlObjectsFactory
    {
        /// <summary>
        /// Creates the xaml object from file.
        /// </summary>
        /// <typeparam name="TXamlType">The type of the t xaml type.</typeparam>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>TXamlType.</returns>
        /// <remarks>The type argument is the expected root type of the parsed markup.</remarks>
        TXamlType CreateXamlObjectFromFile<TXamlType>(string fileName);

        /// <summary>
        /// Creates the xaml object from string.
        /// </summary>
        /// <typeparam name="TXamlType">The type of the t xaml type.</typeparam>
        /// <param name="xamlString">The xaml string.</param>
        /// <returns>TXamlType.</returns>
        TXamlType CreateXamlObjectFromString<TXamlType>(string xamlString);
    }
}
