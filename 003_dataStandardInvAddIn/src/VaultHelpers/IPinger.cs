/*
 * Declares one Ping method receiving a security proxy and simple vault operation.
 */
namespace dataStandard.InvAddIn.VaultHelpers
{
    internal interface IPinger
    {
        #region Methods

        void Ping(IEDMSecurityProxy edmSecurityProxy, ISimpleVaultOperation simpleVaultOperation);

        #endregion Methods
    }
}
