// Stand-in for the PDM desktop client's application base: the workgroup this client works in and its replication state.
namespace Connectivity.Application.VaultBase
{
    public class LocalWorkgroup
    {
        /// <summary>Replicated when the server has more than one workgroup.</summary>
        public ReplicationState ReplState
        {
            get
            {
                var connection = ConnectionManager.Instance.Connection;
                return connection != null && connection.WebServiceManager.Store.Workgroups.Count > 1
                    ? ReplicationState.REPL_STATE_ONLINE
                    : ReplicationState.NO_REPLICATION;
            }
        }
    }
}
