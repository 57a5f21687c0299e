// Stand-in for the 3D CAD program's API: ordered map of named values passed with commands and events.
using System;
using System.Collections.Generic;

namespace Inventor
{
    public class NameValueMap
    {
        private readonly List<KeyValuePair<string, object>> _items = new List<KeyValuePair<string, object>>();

        public int Count => _items.Count;

        /// <summary>
        /// A string gives the value of that name, an int the value at that place (from 1). A
        /// missing name throws.
        /// </summary>
        public object this[object index]
        {
            get
            {
                if (index is int i) return _items[i - 1].Value;
                return _items[Find((string)index, true)].Value;
            }
        }

        public string Name(int index) => _items[index - 1].Key;

        public void Add(string name, object value)
        {
            if (Find(name, false) >= 0) throw new ArgumentException("Name already in map: " + name);
            _items.Add(new KeyValuePair<string, object>(name, value));
        }

        private int Find(string name, bool mustExist)
        {
            var at = _items.FindIndex(i => string.Equals(i.Key, name, StringComparison.OrdinalIgnoreCase));
            if (at < 0 && mustExist) throw new ArgumentException("Name not in map: " + name);
            return at;
        }
    }
}
