/*
 * Casts the connection held in the security info to the Vault framework connection type, then asks
 * its document service for the root folder. Any exception is logged and swallowed, so the caller
 * gets no sign of failure.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.InvAddIn.VaultHelpers
{
    [ExcludeFromCodeCoverage]
    internal class SimpleVaultOperation : ISimpleVaultOperation
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public void DoSimpleVaultOperation(IVaultSecurityInfo vaultSecurityInfo)
        {
            try
            {
                // A connection of another type throws InvalidCastException. A null one fails on
                // the next line. Both are caught below.
                var connection = (Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections.Connection)vaultSecurityInfo.Connection;
                var rootFolder = connection.WebServiceManager.DocumentService.GetFolderRoot();
            }
            catch (Exception exception)
            {
                log.Error("Not found any connection to the Vault!" + exception);
            }
        }
    }
}
