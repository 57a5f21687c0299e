// Stand-in for the 3D CAD program's API: the add-ins known to the program.
namespace Inventor
{
    public class ApplicationAddIns : ItemList<ApplicationAddIn>
    {
        internal void Add(ApplicationAddIn addIn) => Items.Add(addIn);
    }
}
