// Stand-in for the 3D CAD program's API: collection of any objects.
namespace Inventor
{
    public class ObjectCollection : ItemList<object>
    {
        public void Add(object item) => Items.Add(item);

        public void Clear() => Items.Clear();
    }
}
