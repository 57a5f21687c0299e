// Stand-in for the 2D CAD program's inserted block with its attributes.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public class BlockReference : Entity
    {
        public BlockReference(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public AttributeCollection AttributeCollection { get; } = new AttributeCollection();
    }
}
