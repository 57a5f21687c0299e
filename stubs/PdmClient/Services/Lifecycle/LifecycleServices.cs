// Stand-in for the PDM desktop client's lifecycle services: lifecycle states of files on the connection's server.
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Lifecycle
{
    public class LifecycleServices
    {
        private static readonly LifecycleServices s_instance = new LifecycleServices();

        public static LifecycleServices Instance
        {
            get { return s_instance; }
        }

        /// <summary>The states a file can be put in.</summary>
        public string[] GetStateNames()
        {
            return new[] { "Work in Progress", "For Review", "Released", "Obsolete" };
        }

        /// <summary>
        /// Puts the latest versions of the files in the state. Where the server restricts state changes to change
        /// orders, a change without a change order is refused.
        /// </summary>
        public void UpdateFileLifecycleStates(Connection connection, IEnumerable<long> fileMasterIds, string stateName, long? changeOrderId)
        {
            var store = connection.WebServiceManager.Store;
            if (changeOrderId == null && connection.WebServiceManager.DocumentServiceExtensions.GetRestrictFileLifeCycleStateChangeToChangeOrder() == RestrictLifecycleChange.True)
            {
                throw new VaultServiceErrorException(3000, "Lifecycle state changes of files need a change order") { RestrictionCodes = new long[] { 3000 } };
            }
            foreach (long masterId in fileMasterIds)
            {
                store.GetLatestFile(masterId).LfCycStateName = stateName;
            }
        }
    }
}
