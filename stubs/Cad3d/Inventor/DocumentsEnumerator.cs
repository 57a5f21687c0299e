// Stand-in for the 3D CAD program's API: a read-only list of documents.
using System.Collections.Generic;

namespace Inventor
{
    public class DocumentsEnumerator : ItemList<Document>
    {
        internal DocumentsEnumerator(IEnumerable<Document> documents)
        {
            Items.AddRange(documents);
        }
    }
}
