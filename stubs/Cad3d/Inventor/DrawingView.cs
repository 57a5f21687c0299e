// Stand-in for the 3D CAD program's API: a view of a model on a drawing.
namespace Inventor
{
    public class DrawingView
    {
        internal DrawingView(DocumentDescriptor descriptor)
        {
            ReferencedDocumentDescriptor = descriptor;
        }

        public DocumentDescriptor ReferencedDocumentDescriptor { get; }
    }
}
