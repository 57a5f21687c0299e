// Stand-in for the 3D CAD program's API: one document property, held in memory.
namespace Inventor
{
    public class Property
    {
        private object _value;

        internal Property(PropertySet parent, int propId, string name, object value)
        {
            Parent = parent;
            PropId = propId;
            Name = name;
            _value = value;
        }

        public PropertySet Parent { get; }

        public int PropId { get; }

        public string Name { get; }

        public string DisplayName => Name;

        /// <summary>
        /// An expression such as "=&lt;Part Number&gt;" drives the value; it is kept as text.
        /// </summary>
        public string Expression { get; set; }

        public object Value
        {
            get => _value;
            set
            {
                if (Equals(_value, value)) return;
                _value = value;
                Parent.Parent.Dirty = true;
            }
        }
    }
}
