// Stand-in for the 3D CAD program's API: the materials a part can choose from.
using System;
using System.Linq;

namespace Inventor
{
    public class Materials : ItemList<Material>
    {
        internal Materials(params string[] names)
        {
            Items.AddRange(names.Select(n => new Material(n)));
        }

        public Material this[string name] =>
            Items.FirstOrDefault(m => m.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) ?? throw new ArgumentException("No material " + name);
    }
}
