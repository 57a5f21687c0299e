/*
 * Reads a XAML file through IFile, parses it with IXamlReader and casts the result to the
 * requested type.
 */
using System;

namespace dataStandard.UI
{
    public class XamlObjectsFactory
    {
        public static TXamlType CreateXamlObject <TXamlType>( string fileName, IFile file, IXamlReader xamlReader )
        {
            if ( file.Exists( fileName ) == false )
            {
                throw new ArgumentException( "file does not exist " + fileName, "fileName" );
            }

            string xamlString = file.ReadAllText( fileName );
            // If the root object has another type, this cast throws InvalidCastException.
            return ( TXamlType )xamlReader.Parse( xamlString );
        }
    }
}
