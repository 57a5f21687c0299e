// Stand-in for the 3D CAD program's API: one ribbon per kind of document, and one with no document open.
using System;
using System.Linq;

namespace Inventor
{
    public class Ribbons : ItemList<Ribbon>
    {
        internal Ribbons(params string[] internalNames)
        {
            Items.AddRange(internalNames.Select(n => new Ribbon(n)));
        }

        public Ribbon this[string internalName] =>
            Items.FirstOrDefault(r => r.InternalName == internalName) ?? throw new ArgumentException("No ribbon " + internalName);
    }
}
