/*
 * Shows the PDM check-in dialog now or after a save. CheckInLater arms a pending check-in together
 * with its refresh flag, OnSave fires it at the after timing of a qualifying save, and an aborted
 * save disarms it. Both paths show the dialog only when the ShowCheckInDialog setting allows it.
 */
using dataStandard.InvAddIn.InventorHelpers;
using Inventor;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Opens the PDM check-in dialog, at once or after the save that is running, when the
    /// settings ask for it (ShowCheckInDialog).
    /// </summary>
    internal class CheckInCaller : ICheckInCaller
    {
        private readonly Application _application;
        private bool _checkInPending;
        private bool _vaultRefresh;

        public CheckInCaller(Application application)
        {
            _application = application;
        }

        public void OnSave(EventTimingEnum beforeOrAfter, bool shouldDoCheckIn)
        {
            if (beforeOrAfter == EventTimingEnum.kAbort) _checkInPending = false;
            // A before timing, or a save that is not the top-level one, leaves the pending flag
            // set, so the check-in waits for a later qualifying after event.
            if (beforeOrAfter != EventTimingEnum.kAfter || !shouldDoCheckIn || !_checkInPending) return;
            _checkInPending = false;
            // The refresh flag stored by CheckInLater is passed on here.
            if (IsCheckInDialogWanted()) _application.ShowCheckInDialog(false, _vaultRefresh);
        }

        public void CheckInNow()
        {
            if (IsCheckInDialogWanted()) _application.ShowCheckInDialog(true, false);
        }

        public void CheckInLater(bool vaultRefresh)
        {
            _checkInPending = true;
            _vaultRefresh = vaultRefresh;
        }

        private static bool IsCheckInDialogWanted()
        {
            // Compared against bool.TrueString with ordinal equality, so only the exact text
            // "True" enables the dialog.
            return InventorPropertyDefinitionInformation.Instance.ShowCheckInDialog == bool.TrueString;
        }
    }
}
