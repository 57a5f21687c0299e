// Stand-in for the PDM client framework's replication calls: workgroups and ownership through the connection's server.
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.DataManagement.Client.Framework.Vault.Internal.ConnectionServiceMethods
{
    public static class ReplicationServiceMethods
    {
        public static Wkgrp[] GetAllWorkgroups(Connection connection)
        {
            return connection.WebServiceManager.ReplicationService.GetAllWorkgroups();
        }

        public static Wkgrp GetLocalWorkgroup(Connection connection)
        {
            return connection.WebServiceManager.ReplicationService.GetLocalWorkgroup();
        }

        public static EntOwn[] GetOwnershipByEntityId(Connection connection, long[] entityIds)
        {
            return connection.WebServiceManager.ReplicationService.GetOwnershipByEntityId(entityIds);
        }

        public static XferStatus[] TransferEntityGroupOwnership(Connection connection, long workgroupId, LongArray[] entityGroups, int minutes)
        {
            return connection.WebServiceManager.ReplicationService.TransferEntityGroupOwnership(workgroupId, entityGroups, minutes);
        }
    }
}
