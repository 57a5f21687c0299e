using System.Windows;

namespace CreateObject.WPF
{
    /// <summary>
    /// Class Create XamlObject from File or from XamlString.
    /// </summary>
    public interface IXamlFile
    {
        /// <summary>
        /// Gets the Name of this IXamlFile.
        /// </summary>
        /// <value>The name of this IXamlFile.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets the name of the Xaml file.
        /// </summary>
        /// <value>The name of the Xaml file.</value>
        /// <remarks>Read-only, unlike Name.</remarks>
        string FileName { get;  }


        /// <summary>
        /// Gets the xaml string.
        /// </summary>
        /// <value>The xaml string.</value>
        string Xaml { get; }
    }
}
