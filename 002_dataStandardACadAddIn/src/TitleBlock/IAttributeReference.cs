/*
 * Declares a readable and writable tag and text pair, plus an UpgradeOpen call.
 */
namespace dataStandard.ACadAddIn.TitleBlock
{
    public interface IAttributeReference
    {
        string Tag { get; set; }

        string TextString { get; set; }

        void UpgradeOpen();
    }
}
