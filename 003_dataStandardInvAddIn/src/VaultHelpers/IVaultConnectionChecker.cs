using Inventor;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Returns whether the connection is usable and sets the handling code for the calling event.
    /// </summary>
    public interface IVaultConnectionChecker
    {
        #region Methods

        /// <summary>
        /// Checks the EDM connection.
        /// </summary>
        /// <param name="showMsg">if set to <c>true</c> [show MSG].</param>
        bool CheckConnection(bool showMsg, out HandlingCodeEnum handlingCode);

        #endregion Methods
    }
}
