// Stand-in for the 3D CAD program's API: a material a part can be made of.
namespace Inventor
{
    public class Material
    {
        internal Material(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
