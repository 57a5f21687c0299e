// Stand-in for the 2D CAD program's modes of opening a database object.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum OpenMode
    {
        ForRead,
        ForWrite
    }
}
