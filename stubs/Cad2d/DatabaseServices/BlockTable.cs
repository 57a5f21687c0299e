// Stand-in for the 2D CAD program's table of block definitions of a drawing.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class BlockTable : DBObject, IEnumerable
    {
        private readonly Dictionary<string, ObjectId> _records = new Dictionary<string, ObjectId>(System.StringComparer.OrdinalIgnoreCase);

        public ObjectId this[string name] => _records[name];

        public bool Has(string name) => _records.ContainsKey(name);

        public ObjectId Add(BlockTableRecord record)
        {
            AssertWriteEnabled();
            _records.Add(record.Name, record.ObjectId);
            return record.ObjectId;
        }

        public IEnumerator GetEnumerator() => _records.Values.GetEnumerator();
    }
}
