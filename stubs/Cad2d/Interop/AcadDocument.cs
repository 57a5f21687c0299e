// Stand-in for the 2D CAD program's COM document interface; the document's COM object is bound late (see ComObjectProxy).
namespace Autodesk.AutoCAD.Interop
{
    public interface AcadDocument
    {
    }
}
