/*
 * Describes a numbering scheme field: name, FieldType, editable value and validity, with change
 * notification through INotifyPropertyChanged.
 */
using Autodesk.Connectivity.WebServices;
using System.ComponentModel;

namespace dataStandard.UI.NumberingScheme
{
    public interface INumSchmField : INotifyPropertyChanged
    {
        string Name { get; }
        FieldType FieldTyp { get; }
        string Value { get; set; }
        bool IsValid { get; }
    }
}
