using dataStandard.Interfaces.Interfaces;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// Gives vault connection state and the security info that vault calls need.
    /// </summary>
    public interface IEDMSecurityProxy
    {
        #region Methods

        /// <summary>
        /// Determines whether [is connected to vault].
        /// </summary>
        /// <returns></returns>
        bool IsConnectedToVault();

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets the security information.
        /// </summary>
        /// <value>
        /// The security information.
        /// </value>
        IVaultSecurityInfo SecurityInfo { get; }

        #endregion Properties
    }
}
