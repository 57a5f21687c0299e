// Stand-in for the 3D CAD program's API: the components placed in an assembly.
namespace Inventor
{
    public class ComponentOccurrences : ItemList<ComponentOccurrence>
    {
        private readonly AssemblyDocument _assembly;

        internal ComponentOccurrences(AssemblyDocument assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// Places the document of that file (opened without a window when needed).
        /// </summary>
        public ComponentOccurrence Add(string fullDocumentName)
        {
            _assembly.AddReference(_assembly.Application.Documents.Open(fullDocumentName, false));
            return Items[Items.Count - 1];
        }

        internal void Add(ComponentOccurrence occurrence) => Items.Add(occurrence);
    }
}
