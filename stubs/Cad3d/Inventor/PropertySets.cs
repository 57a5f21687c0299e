// Stand-in for the 3D CAD program's API: the property sets of a document.
using System;
using System.Linq;

namespace Inventor
{
    public class PropertySets : ItemList<PropertySet>
    {
        /// <summary>
        /// True when a property changed since the document was last saved.
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// By name or internal name.
        /// </summary>
        public PropertySet this[string index] =>
            Items.FirstOrDefault(s => s.Name == index || s.InternalName.Equals(index, StringComparison.OrdinalIgnoreCase))
            ?? throw new ArgumentException("No property set " + index);

        public PropertySet Add(string name, string internalName)
        {
            var set = new PropertySet(this, name, internalName);
            Items.Add(set);
            return set;
        }
    }
}
