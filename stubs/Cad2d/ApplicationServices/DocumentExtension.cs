// Stand-in for the 2D CAD program's link from a document to its COM object.
namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class DocumentExtension
    {
        public static object GetAcadDocument(this Document doc)
        {
            return doc.AcadDocument;
        }
    }
}
