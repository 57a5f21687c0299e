// Stand-in for the PDM desktop client's change-order objects: a file that belongs to a change order through one of its items.
namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class FileAssociateOfCO
    {
    }
}
