/*
 * Declares an existence check and two parameterless update operations with no results.
 */
namespace dataStandard.ACadAddIn.TitleBlock
{
    interface ITitleBlock
    {
        void UpdateTitleBlockFromPropertyDictionary();
        bool Exists();
        void UpdateChangesToDwgProperties();
    }
}
