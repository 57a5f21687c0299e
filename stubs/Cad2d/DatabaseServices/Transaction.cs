// Stand-in for the 2D CAD program's transaction; changes go straight into the objects held in memory.
using System;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Transaction : IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode)
        {
            id.DBObject.IsWriteEnabled = mode == OpenMode.ForWrite;
            return id.DBObject;
        }

        public void Commit()
        {
        }

        public void Dispose()
        {
        }
    }
}
