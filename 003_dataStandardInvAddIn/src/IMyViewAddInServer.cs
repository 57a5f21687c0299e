using dataStandard.InvAddIn.VaultHelpers;

namespace dataStandard.InvAddIn
{
    /// <summary>
    /// What the buttons and operations need from the add-in: the program, the check-in caller, and
    /// switching the save and metadata handlers off and on.
    /// </summary>
    public interface IMyViewAddInServer
    {
        Inventor.Application InventorApplication { get; }

        ICheckInCaller CheckInCaller { get; }

        void DeactivateMyViewSave();

        void ReactivateMyViewSave();

        void DeactivateOnPopulateFileMetadataEventHandler();

        void ReactivateOnPopulateFileMetadataEventHandler();
    }
}
