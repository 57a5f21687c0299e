// Stand-in for the 3D CAD program's API: a part made from a table-driven factory.
namespace Inventor
{
    public class iPartMember
    {
        public bool CustomMember { get; }
    }
}
