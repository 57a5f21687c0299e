// Stand-in for the 2D CAD program's block definition, model space among them: the entities it holds.
using System.Collections;
using System.Collections.Generic;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class BlockTableRecord : DBObject, IEnumerable
    {
        public const string ModelSpace = "*Model_Space";

        private readonly List<ObjectId> _entities = new List<ObjectId>();

        public BlockTableRecord(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public ObjectId AppendEntity(Entity entity)
        {
            AssertWriteEnabled();
            _entities.Add(entity.ObjectId);
            return entity.ObjectId;
        }

        public IEnumerator GetEnumerator() => _entities.GetEnumerator();
    }
}
