// Stand-in for the 2D CAD program's list of typed values.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class ResultBuffer : IEnumerable
    {
        private readonly List<TypedValue> _values;

        public ResultBuffer(params TypedValue[] values)
        {
            _values = new List<TypedValue>(values);
        }

        public TypedValue[] AsArray() => _values.ToArray();

        public IEnumerator GetEnumerator() => _values.GetEnumerator();
    }
}
