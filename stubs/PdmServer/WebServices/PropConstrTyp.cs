// Stand-in for the PDM server's web-service enumeration: the kinds of property constraints.
namespace Autodesk.Connectivity.WebServices
{
    public enum PropConstrTyp
    {
        RequiresValue,
        EnforceListOfValues,
        MinimumLength,
        MaximumLength,
        Case,
        MinimumDate,
        MaximumDate,
        MinimumValue,
        MaximumValue,
        EnforceListVal = EnforceListOfValues,
        MinLen = MinimumLength,
        MaxLen = MaximumLength,
        DateMin = MinimumDate,
        DateMax = MaximumDate,
        Min = MinimumValue,
        Max = MaximumValue
    }
}
