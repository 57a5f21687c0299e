// Stand-in for the 2D CAD program's table of block definitions of a drawing.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class BlockTable : DBObject
    {
        private readonly Dictionary<string, ObjectId> _records = new Dictionary<string, ObjectId>(System.StringComparer.OrdinalIgnoreCase);

        public ObjectId this[string name] => _records[name];

        public ObjectId Add(BlockTableRecord record)
        {
            AssertWriteEnabled();
            _records.Add(record.Name, record.ObjectId);
            return record.ObjectId;
        }
    }
}
