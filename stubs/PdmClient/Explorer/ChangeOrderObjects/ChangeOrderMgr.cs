// Stand-in for the PDM desktop client's change-order objects: the change-order data model over the change-order services.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class ChangeOrderMgr
    {
    }
}
