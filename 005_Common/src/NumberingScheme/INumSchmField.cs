/*
 * Declares a named numbering-scheme field with its Vault FieldType and an editable Value.
 */
using Autodesk.Connectivity.WebServices;

namespace Common.NumberingScheme
{
    public interface INumSchmField
    {
        string Name { get; }
        FieldType FieldTyp { get; }
        string Value { get; set; }
    }
}
