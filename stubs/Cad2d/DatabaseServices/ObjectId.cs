// Stand-in for the 2D CAD program's id of a database object; the stand-in's id holds the object itself.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public struct ObjectId
    {
        internal ObjectId(DBObject dbObject)
        {
            DBObject = dbObject;
        }

        internal DBObject DBObject { get; }
    }
}
