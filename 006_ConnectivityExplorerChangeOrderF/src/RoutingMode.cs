/*
 * Two routing modes, numbered from 1, so the default 0 is neither.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    public enum RoutingMode
    {
        ADD_ROUTING_MODE = 1,
        EDIT_ROUTING_MODE = 2
    }
}
