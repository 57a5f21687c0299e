// Stand-in for the 3D CAD program's API: the open documents.
using System;
using System.IO;
using System.Linq;

namespace Inventor
{
    public class Documents : ItemList<Document>
    {
        private readonly Application _application;
        private int _newCount;

        internal Documents(Application application)
        {
            _application = application;
        }

        /// <summary>
        /// The templateFileName argument is ignored here, and the document starts empty; Inventor
        /// builds the new document from that template file.
        /// </summary>
        public Document Add(DocumentTypeEnum documentType, string templateFileName = "", bool createVisible = true)
        {
            var name = (++_newCount).ToString();
            Document document;
            switch (documentType)
            {
                case DocumentTypeEnum.kPartDocumentObject:
                    document = new PartDocument(_application, "Part" + name);
                    break;
                case DocumentTypeEnum.kAssemblyDocumentObject:
                    document = new AssemblyDocument(_application, "Assembly" + name);
                    break;
                case DocumentTypeEnum.kDrawingDocumentObject:
                    document = new DrawingDocument(_application, "Drawing" + name);
                    break;
                case DocumentTypeEnum.kPresentationDocumentObject:
                    document = new Document(_application, documentType, "Presentation" + name, ".ipn");
                    break;
                default:
                    throw new ArgumentException("Cannot create a document of type " + documentType);
            }
            return Register(document, createVisible);
        }

        /// <summary>
        /// Gives the open document of that file, or reads the file.
        /// </summary>
        public Document Open(string fullDocumentName, bool openVisible = true)
        {
            var document = Items.FirstOrDefault(d => string.Equals(d.FullFileName, fullDocumentName, StringComparison.OrdinalIgnoreCase));
            if (document == null)
            {
                if (!File.Exists(fullDocumentName)) throw new FileNotFoundException("Cannot open " + fullDocumentName, fullDocumentName);
                var name = Path.GetFileNameWithoutExtension(fullDocumentName);
                switch (Path.GetExtension(fullDocumentName).ToLowerInvariant())
                {
                    case ".ipt":
                        document = new PartDocument(_application, name);
                        break;
                    case ".iam":
                        document = new AssemblyDocument(_application, name);
                        break;
                    case ".idw":
                    case ".dwg":
                        document = new DrawingDocument(_application, name);
                        break;
                    case ".ipn":
                        document = new Document(_application, DocumentTypeEnum.kPresentationDocumentObject, name, ".ipn");
                        break;
                    default:
                        document = new Document(_application, DocumentTypeEnum.kForeignModelDocumentObject, name, Path.GetExtension(fullDocumentName));
                        break;
                }
                document.Read(fullDocumentName);
            }
            return Register(document, openVisible);
        }

        internal void Remove(Document document)
        {
            Items.Remove(document);
            if (_application.ActiveDocument == document)
                _application.ActiveDocument = Items.LastOrDefault(d => d.Visible);
        }

        private Document Register(Document document, bool visible)
        {
            if (!Items.Contains(document)) Items.Add(document);
            if (visible)
            {
                document.Visible = true;
                _application.ActiveDocument = document;
            }
            return document;
        }
    }
}
