/*
 * Implements ICheckInCaller. It logs the request and then asks the UnmanagedACad wrapper supplied
 * at construction to send the command that shows the check-in dialog.
 */
using log4net;
using System.Reflection;
using dataStandard.ACadAddIn.AutoCadHelpers;

namespace dataStandard.ACadAddIn.VaultHelpers
{
    class CheckInCaller:ICheckInCaller
    {
        private readonly UnmanagedACad _unmanaged;

        public CheckInCaller(UnmanagedACad unmanaged)
        {
            _unmanaged = unmanaged;
        }

        public void CheckInNow()
        {
            log.Info("Call check-in dialog");
            _unmanaged.SendShowCheckInDialogCommand();
        }

        static ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
