using Inventor;

namespace dataStandard.InvAddIn.VaultHelpers
{
    public interface ICheckInCaller
    {
        /// <summary>
        /// Called both before and after a save; the timing argument tells which phase this is.
        /// </summary>
        void OnSave(Inventor.EventTimingEnum beforeOrAfter, bool shouldDoCheckIn);

        /// <summary>
        /// Checks in now.
        /// </summary>
        void CheckInNow();

        /// <summary>
        /// Checks in later.
        /// </summary>
        void CheckInLater(bool vaultRefresh);
    }
}
