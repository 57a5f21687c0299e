// Stand-in for the PDM desktop client's change-order objects: the files of the items of a change order.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class FilesOfCOMgr
    {
    }
}
