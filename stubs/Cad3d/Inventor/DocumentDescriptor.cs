// Stand-in for the 3D CAD program's API: a reference from one document to another.
using System;
using System.Linq;

namespace Inventor
{
    public class DocumentDescriptor
    {
        private readonly Document _parent;
        private Document _document;
        private string _fullDocumentName;

        internal DocumentDescriptor(Document parent, Document document, string fullDocumentName)
        {
            _parent = parent;
            _document = document;
            _fullDocumentName = fullDocumentName;
            ReferencedFileDescriptor = new FileDescriptor(this);
        }

        public FileDescriptor ReferencedFileDescriptor { get; }

        public string FullDocumentName => _document != null ? _document.FullFileName : _fullDocumentName;

        /// <summary>
        /// The referenced document, opened without a window when it is not open yet; null when
        /// its file is gone.
        /// </summary>
        public object ReferencedDocument
        {
            get
            {
                if (_document == null && !string.IsNullOrEmpty(_fullDocumentName))
                {
                    var documents = _parent.Application.Documents;
                    _document = documents.FirstOrDefault(d => string.Equals(d.FullFileName, _fullDocumentName, StringComparison.OrdinalIgnoreCase))
                                ?? (System.IO.File.Exists(_fullDocumentName) ? documents.Open(_fullDocumentName, false) : null);
                }
                return _document;
            }
        }

        internal Document Document => (Document)ReferencedDocument;

        internal void PointAt(string fullDocumentName)
        {
            _fullDocumentName = fullDocumentName;
            _document = null;
            _parent.FilePropertySets.Dirty = true;
        }
    }
}
