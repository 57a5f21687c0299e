// Stand-in for the 2D CAD program's document manager: the open documents, held in memory.
using System.Collections;
using System.Collections.Generic;
using Autodesk.AutoCAD.DatabaseServices;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class DocumentCollection : IEnumerable
    {
        private readonly List<Document> _documents = new List<Document>();

        public event DocumentCollectionEventHandler DocumentCreated;

        public Document MdiActiveDocument { get; set; }

        /// <summary>
        /// Opens a drawing file whose database is given, as the program does after reading it.
        /// </summary>
        public Document Open(string fileName, Database database, bool forReadOnly = false)
        {
            return Add(new Document(database, fileName, true, forReadOnly));
        }

        /// <summary>
        /// Adds a new unnamed drawing, named DrawingN.dwg until it is saved.
        /// </summary>
        public Document Add(Database database)
        {
            return Add(new Document(database, "Drawing" + (_documents.Count + 1) + ".dwg", false, false));
        }

        private Document Add(Document document)
        {
            _documents.Add(document);
            MdiActiveDocument = document;
            DocumentCreated?.Invoke(this, new DocumentCollectionEventArgs(document));
            return document;
        }

        public IEnumerator GetEnumerator() => _documents.GetEnumerator();
    }
}
