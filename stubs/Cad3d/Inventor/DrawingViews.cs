// Stand-in for the 3D CAD program's API: the views of a drawing.
namespace Inventor
{
    public class DrawingViews : ItemList<DrawingView>
    {
        private readonly DrawingDocument _drawing;

        internal DrawingViews(DrawingDocument drawing)
        {
            _drawing = drawing;
        }

        public DrawingView AddBaseView(Document model)
        {
            _drawing.AddReference(model);
            return Items[Items.Count - 1];
        }

        internal void Add(DrawingView view) => Items.Add(view);
    }
}
