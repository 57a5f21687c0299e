// Stand-in for the 3D CAD program's API: the geometry side of a part or an assembly.
namespace Inventor
{
    public abstract class ComponentDefinition
    {
        internal ComponentDefinition(Document document, ObjectTypeEnum type)
        {
            Document = document;
            Type = type;
        }

        public ObjectTypeEnum Type { get; }

        public object Document { get; }
    }
}
