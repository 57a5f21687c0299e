/*
 * Change order status states, numbered implicitly from Create = 0 through Check = 8.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    public enum StatusStateIDs
    {
        Create = 0,
        Open,
        Submitted,
        FinalApproval,
        Approved,
        Closed,
        Rejected,
        Cancelled,
        Check
    }
}
