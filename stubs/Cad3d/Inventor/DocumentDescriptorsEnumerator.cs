// Stand-in for the 3D CAD program's API: the references of a document.
namespace Inventor
{
    public class DocumentDescriptorsEnumerator : ItemList<DocumentDescriptor>
    {
        internal DocumentDescriptor Add(DocumentDescriptor descriptor)
        {
            Items.Add(descriptor);
            return descriptor;
        }
    }
}
