using dataStandard.Interfaces.Interfaces;

namespace dataStandard.InvAddIn.VaultHelpers
{
    /// <summary>
    /// A lightweight vault call, used so a round trip exercises the connection.
    /// </summary>
    public interface ISimpleVaultOperation
    {
        #region Methods

        /// <summary>
        /// Does the simple vault operation.
        /// </summary>
        /// <param name="vaultSecurityInfo">The vault security information.</param>
        void DoSimpleVaultOperation(IVaultSecurityInfo vaultSecurityInfo);

        #endregion Methods
    }
}
