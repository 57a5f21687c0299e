/*
 * Queues AutoLISP command expressions into AutoCAD through the ads_queueexpr export of accore.dll.
 * It uses them to undefine and redefine the built-in QSAVE and SAVE commands, issue SAVE, open the
 * vault check-in dialog, or start a vault login. A static flag records whether the save commands
 * are currently undefined, so each switch acts only once. CheckVaultConnection ties in: when no
 * vault connection exists and the user declines to log in, it restores the original save commands.
 */
using System;
using System.Text;
using System.Reflection;
using System.Runtime.InteropServices;

using log4net;

using Autodesk.DataManagement.Client.Framework.Forms.Currency;

using dataStandard.UI;
using dataStandard.ACadAddIn.VaultHelpers;

namespace dataStandard.ACadAddIn.AutoCadHelpers
{
    class UnmanagedACad
    {
        private readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        
        /// <summary>
        /// Turns each expression into UTF-16 little-endian bytes for the byte-array parameter of
        /// the imports.
        /// </summary>
        private UnicodeEncoding uEncode = new UnicodeEncoding();

        public UnmanagedACad()
        {
        }

        #region Defining and Undefining AutoCAD commands
        /// <summary>
        /// Both imports bind the same function under its 32-bit and 64-bit export names. Callers
        /// pick one by IntPtr.Size, which is 8 in a 64-bit process.
        /// </summary>
        [DllImport("accore.dll", EntryPoint = "?ads_queueexpr@@YAHPB_W@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern int ads_queueexpr32(byte[] strExpr);

        [DllImport("accore.dll", EntryPoint = "?ads_queueexpr@@YAHPEB_W@Z", CharSet = CharSet.Auto, CallingConvention = CallingConvention.Cdecl)]
        static extern int ads_queueexpr64(byte[] strExpr);

        /// <summary>
        /// Static, so the undefined state is shared by all instances. It starts false, so a
        /// redefine call before any undefine does nothing.
        /// </summary>
        private static bool _undefined = false;
        public void RedefineOriginalSaveCommand()
        {
            if (!_undefined)
                return;
            // The flag flips as soon as the expressions are queued, not when AutoCAD has run them.
            if (IntPtr.Size > 4) {
                ads_queueexpr64(uEncode.GetBytes("(command \"_.REDEFINE\" \"_QSAVE\")"));
                ads_queueexpr64(uEncode.GetBytes("(command \"_.REDEFINE\" \"_SAVE\")"));
                _undefined = false;
            }
            else {
                ads_queueexpr32(uEncode.GetBytes("(command \"_.REDEFINE\" \"_QSAVE\")"));
                ads_queueexpr32(uEncode.GetBytes("(command \"_.REDEFINE\" \"_SAVE\")"));
                _undefined = false;
            }
        }

        public void UndefineOriginalSaveCommand()
        {
            // Returns early when the commands are already undefined, so they are not undefined
            // twice.
            if (_undefined)
                return;

            if (IntPtr.Size > 4) {
                ads_queueexpr64(uEncode.GetBytes("(command \"_.UNDEFINE\" \"_QSAVE\")"));
                ads_queueexpr64(uEncode.GetBytes("(command \"_.UNDEFINE\" \"_SAVE\")"));
                _undefined = true;
            }
            else {
                ads_queueexpr32(uEncode.GetBytes("(command \"_.UNDEFINE\" \"_QSAVE\")"));
                ads_queueexpr32(uEncode.GetBytes("(command \"_.UNDEFINE\" \"_SAVE\")"));
                _undefined = true;
            }
        }

        public void SendSaveCommand()
        {
            if (IntPtr.Size > 4)
            {
                ads_queueexpr64(uEncode.GetBytes("(command \"_SAVE\")"));
            }
            else
            {
                ads_queueexpr32(uEncode.GetBytes("(command \"_SAVE\")"));
            }
        }

        public void SendShowCheckInDialogCommand()
        {
            // Passes showMsg as false, so when there is no connection it returns quietly, with no
            // prompt and no login.
            if (!CheckVaultConnection(false, null))
                return;
            
            if (IntPtr.Size > 4) {
                ads_queueexpr64(uEncode.GetBytes("(command \"_VLTCHECKIN\")"));
            }
            else {
                ads_queueexpr32(uEncode.GetBytes("(command \"_VLTCHECKIN\")"));
            }
        }

        public void UndefineMyViewEditCommand()
        {
        }

        public void SendVaultLoginCommand()
        {
            if (IntPtr.Size > 4)
            {
                ads_queueexpr64(uEncode.GetBytes("(command \"_VLTLOGIN\")"));
            }
            else
            {
                ads_queueexpr32(uEncode.GetBytes("(command \"_VLTLOGIN\")"));
            }
        }
        #endregion

        public bool CheckVaultConnection(bool showMsg, string message)
        {
            var vault = new EDMSecurityProxy();
            if (!vault.IsConnectedToVault())
            {
                // With showMsg false it returns false and leaves the save commands as they are.
                if (!showMsg)
                {
                    return false;
                }
                // Yes queues a login and No restores QSAVE and SAVE. Either way false is returned,
                // because the connection is not made yet.
                if (MessageBoxService.Instance.ShowMessage(message, "Data Standard", ButtonConfiguration.YesNo) == System.Windows.Forms.DialogResult.Yes)
                {
                    SendVaultLoginCommand();
                }
                else
                    RedefineOriginalSaveCommand();
                return false;
            }
            else
                return true;
        }
    }
}
