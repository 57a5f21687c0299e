/*
 * Base class for the steps of a chained command: each step does its work in Operation, undoes it
 * in Rollback and names its successor through HasNextOperation and GetNextOperation. CanProceed
 * wraps Operation, so an exception is logged with the step's type name and counts as false.
 * VaultUtils builds Vault access on first use and caches it per instance.
 */
using dataStandard.InvAddIn.InventorHelpers;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using log4net;
using System;
using System.Reflection;
using dataStandard.Interfaces;
using dataStandard.UI.NumberingScheme;

namespace dataStandard.InvAddIn.InventorButtons.Operations
{
    public abstract class OperationBase
    {
        private VaultUtils _vaultUtils;

        public abstract void Rollback();
        public abstract bool Operation();
        public abstract bool HasNextOperation();

        public abstract OperationBase GetNextOperation();

        public bool CanProceed()
        {
            try
            {
                return Operation();
            }
            catch (Exception e)
            {
                Log.Error($"Error occured during Operation-> {GetType().Name}", e);
                return false;
            }
        }


        /// <summary>
        /// While Vault is disconnected it returns null and caches nothing, so a later call tries
        /// again; callers must handle null.
        /// </summary>
        protected VaultUtils VaultUtils
        {
            get
            {
                if (_vaultUtils != null)
                    return _vaultUtils;
                EDMSecurityProxy edmSecurityProxy = new EDMSecurityProxy();
                if (!edmSecurityProxy.IsConnectedToVault())
                {
                    Log.Error("Failed to get OperationBase.VaultUtils. There is no connection to Vault!");
                    return null;
                }
                VaultServices vaultServices = new VaultServices(edmSecurityProxy.SecurityInfo);
                _vaultUtils = new VaultUtils(vaultServices, new FileImpl());
                return _vaultUtils;
            }
        }

        protected static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    }
}
