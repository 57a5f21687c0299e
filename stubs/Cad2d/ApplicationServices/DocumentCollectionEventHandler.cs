// Stand-in for the 2D CAD program's document manager event delegate.
namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void DocumentCollectionEventHandler(object sender, DocumentCollectionEventArgs e);
}
