/*
 * Offers And and Or as its only values; And is zero, the default.
 */
namespace dataStandard.UI.View
{
    public enum Mode
    {
        And,
        Or
    }

}
