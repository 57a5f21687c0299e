// Stand-in for the PDM desktop client's change-order objects: the explorer type definition of change orders.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class ChangeOrderObjectType
    {
    }
}
