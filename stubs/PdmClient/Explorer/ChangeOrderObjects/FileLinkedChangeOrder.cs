// Stand-in for the PDM desktop client's change-order objects: a change order listed under a file it controls.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class FileLinkedChangeOrder
    {
    }
}
