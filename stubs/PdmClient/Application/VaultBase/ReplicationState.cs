// Stand-in for the PDM desktop client's application base: the replication state of the local workgroup.
namespace Connectivity.Application.VaultBase
{
    public enum ReplicationState
    {
        NO_REPLICATION,
        REPL_STATE_ONLINE,
        REPL_STATE_OFFLINE
    }
}
