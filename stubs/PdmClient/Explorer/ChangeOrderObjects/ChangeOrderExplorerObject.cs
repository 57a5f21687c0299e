// Stand-in for the PDM desktop client's change-order objects: a change order as an explorer object.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class ChangeOrderExplorerObject
    {
    }
}
