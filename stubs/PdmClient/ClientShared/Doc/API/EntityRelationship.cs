// Stand-in for the PDM desktop client's shared document API: a parent-child link between two entities.
using Connectivity.Request.Foundation.Currency;

namespace Connectivity.ClientShared.Doc.API
{
    public class EntityRelationship
    {
        public class Node
        {
            public Node(IEntity entity)
            {
                Entity = entity;
            }

            public IEntity Entity { get; private set; }
        }

        public EntityRelationship(IEntity parent, IEntity child)
        {
            Parent = new Node(parent);
            Child = new Node(child);
        }

        public Node Parent { get; private set; }

        public Node Child { get; private set; }
    }
}
