/*
 * Declares a single yes-or-no query, HasBOM, with no arguments.
 */
namespace dataStandard.ACadAddIn.Mechanical
{
    public interface IHasBOM
    {
        bool HasBOM();
    }
}
