// Stand-in for the 3D CAD program's API: a named set of document properties.
using System;
using System.Linq;

namespace Inventor
{
    public class PropertySet : ItemList<Property>
    {
        internal PropertySet(PropertySets parent, string name, string internalName)
        {
            Parent = parent;
            Name = name;
            InternalName = internalName;
        }

        public PropertySets Parent { get; }

        public string Name { get; }

        public string DisplayName => Name;

        public string InternalName { get; }

        /// <summary>
        /// By name, or by property id when an int is given.
        /// </summary>
        public Property this[object index]
        {
            get
            {
                var found = index is int id
                    ? Items.FirstOrDefault(p => p.PropId == id)
                    : Items.FirstOrDefault(p => p.Name.Equals((string)index, StringComparison.OrdinalIgnoreCase));
                return found ?? throw new ArgumentException("No property " + index + " in " + Name);
            }
        }

        /// <summary>
        /// Unlike Inventor's Add, this takes no optional property id. Ids are chosen here as 2 for
        /// the first property and one past the highest id after that.
        /// </summary>
        public Property Add(object value, string name)
        {
            if (Items.Any(p => p.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
                throw new ArgumentException("Property already exists: " + name);
            var property = new Property(this, Items.Count == 0 ? 2 : Items.Max(p => p.PropId) + 1, name, value);
            Items.Add(property);
            Parent.Dirty = true;
            return property;
        }
    }
}
