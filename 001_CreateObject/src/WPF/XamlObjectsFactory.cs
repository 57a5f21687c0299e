using System;
using System.Windows.Markup;
using Common;

namespace CreateObject.WPF
{
    public class XamlObjectsFactory : IXamlObjectsFactory
    {
        public TXamlType CreateXamlObjectFromFile<TXamlType>(string fileName)
        {
            // A missing file is reported as ArgumentException before any read is tried.
            if (!FsUtils.Instance.Exists(fileName)) throw new ArgumentException(@"file does not exist " + fileName, "fileName");

            // read the file
            string myXamlstr = FsUtils.Instance.ReadAllText(fileName);
            return CreateXamlObjectFromString<TXamlType>(myXamlstr);
        }

        public TXamlType CreateXamlObjectFromString<TXamlType>(string xamlString)
        {
            // First build an empty window to avoid TypeLoadException

            //The .NET Framework version 4 introduces several changes to the loader that shifts some exceptions previously throw by the WPF parser to 
            // TypeLoadException during a call to Parse method. 
            //A common scenario where this exception will be thrown is a call to Parse method occurs in an App.OnStartup
            // event handler and is intended to parse a Window declared in the startup project.
            //v4.0   XamlReader.Load 
            //v3.0 & v3.5  XamlReader.Parse
            XamlReader.Parse(
                "<TextBox xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' IsReadOnly='True' />");

            // The cast throws InvalidCastException when the root element is not a TXamlType, and
            // parse errors are not caught.
            return (TXamlType)XamlReader.Parse(xamlString);
        }
    }
}
