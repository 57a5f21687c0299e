// Stand-in for the PDM desktop client's change-order objects: a comment as an explorer object.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class MessageExplorerObject
    {
    }
}
