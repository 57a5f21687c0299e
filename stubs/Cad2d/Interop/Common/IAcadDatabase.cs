// Stand-in for the 2D CAD program's COM database interface, base of the document interface.
namespace Autodesk.AutoCAD.Interop.Common
{
    public interface IAcadDatabase
    {
    }
}
