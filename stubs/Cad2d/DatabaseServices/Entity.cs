// Stand-in for the 2D CAD program's drawing entity.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public abstract class Entity : DBObject
    {
    }
}
