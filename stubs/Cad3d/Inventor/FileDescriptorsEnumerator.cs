// Stand-in for the 3D CAD program's API: files a document uses beside its documents (derived or linked ones).
namespace Inventor
{
    public class FileDescriptorsEnumerator : ItemList<string>
    {
        public void Add(string fullFileName) => Items.Add(fullFileName);
    }
}
