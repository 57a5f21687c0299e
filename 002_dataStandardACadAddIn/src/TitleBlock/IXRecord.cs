/*
 * Declares a read-only Property name paired with a writable Value string.
 */
namespace dataStandard.ACadAddIn.TitleBlock
{
    public interface IXRecord
    {
        string Property { get; }
        string Value { get; set; }
    }
}
