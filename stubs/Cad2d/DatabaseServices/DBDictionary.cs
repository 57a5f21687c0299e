// Stand-in for the 2D CAD program's dictionary of named database objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class DBDictionary : DBObject, IEnumerable
    {
        private readonly Dictionary<string, ObjectId> _entries = new Dictionary<string, ObjectId>(System.StringComparer.OrdinalIgnoreCase);

        public bool Contains(string searchKey) => _entries.ContainsKey(searchKey);

        /// <summary>
        /// A missing key throws KeyNotFoundException here, whereas the real dictionary throws its
        /// own runtime exception.
        /// </summary>
        public ObjectId GetAt(string entryName) => _entries[entryName];

        public ObjectId SetAt(string searchKey, DBObject newValue)
        {
            AssertWriteEnabled();
            _entries[searchKey] = newValue.ObjectId;
            return newValue.ObjectId;
        }

        public IEnumerator GetEnumerator() => _entries.Select(e => new DBDictionaryEntry(e.Key, e.Value)).GetEnumerator();
    }
}
