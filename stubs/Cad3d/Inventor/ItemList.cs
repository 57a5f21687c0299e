// Stand-in for the 3D CAD program's API: base of its collections, counted from 1.
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    public abstract class ItemList<T> : IEnumerable<T>
    {
        protected readonly List<T> Items = new List<T>();

        public int Count => Items.Count;

        public T this[int index] => Items[index - 1];

        public IEnumerator<T> GetEnumerator() => Items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();
    }
}
