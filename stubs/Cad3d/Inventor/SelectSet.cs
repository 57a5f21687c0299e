// Stand-in for the 3D CAD program's API: what the user has selected in a document.
namespace Inventor
{
    public class SelectSet : ItemList<object>
    {
        public void Select(object entity)
        {
            if (!Items.Contains(entity)) Items.Add(entity);
        }

        public void Clear() => Items.Clear();
    }
}
