// Stand-in for the 2D CAD program's attributes of an inserted block.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class AttributeCollection : IEnumerable
    {
        private readonly List<ObjectId> _attributes = new List<ObjectId>();

        public ObjectId AppendAttribute(AttributeReference attributeReference)
        {
            _attributes.Add(attributeReference.ObjectId);
            return attributeReference.ObjectId;
        }

        public IEnumerator GetEnumerator() => _attributes.GetEnumerator();
    }
}
