// Stand-in for the 3D CAD program's API: a drawing document; each reference is a view.
using System;

namespace Inventor
{
    public class DrawingDocument : Document
    {
        internal DrawingDocument(Application application, string newName)
            : base(application, DocumentTypeEnum.kDrawingDocumentObject, newName, ".idw")
        {
            DrawingViews = new DrawingViews(this);
        }

        public DrawingViews DrawingViews { get; }

        public bool IsInventorDWG => FullFileName.EndsWith(".dwg", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// This stub only calls SaveAs with the given name, so no DWG conversion takes place,
        /// unlike Inventor, which writes the drawing in DWG format.
        /// </summary>
        public void SaveAsInventorDWG(string fileName, bool saveCopyAs) => SaveAs(fileName, saveCopyAs);

        internal override void OnReferenceAdded(DocumentDescriptor descriptor)
        {
            DrawingViews.Add(new DrawingView(descriptor));
        }
    }
}
