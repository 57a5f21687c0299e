// Stand-in for the 3D CAD program's API: one placed component of an assembly.
using System;
using System.Linq;

namespace Inventor
{
    public class ComponentOccurrence
    {
        private readonly AssemblyDocument _assembly;

        internal ComponentOccurrence(AssemblyDocument assembly, DocumentDescriptor descriptor)
        {
            _assembly = assembly;
            ReferencedDocumentDescriptor = descriptor;
        }

        public DocumentDescriptor ReferencedDocumentDescriptor { get; }

        /// <summary>
        /// The suffix is the zero-based place in the whole occurrence list, so the first occurrence
        /// ends in ":0"; the program counts each file's occurrences from 1.
        /// </summary>
        public string Name => System.IO.Path.GetFileNameWithoutExtension(ReferencedDocumentDescriptor.FullDocumentName) + ":" + _assembly.ComponentDefinition.Occurrences.ToList().IndexOf(this);

        public ComponentDefinition Definition
        {
            get
            {
                var document = ReferencedDocumentDescriptor.Document;
                return (document as PartDocument)?.ComponentDefinition ?? (ComponentDefinition)(document as AssemblyDocument)?.ComponentDefinition;
            }
        }

        /// <summary>
        /// Points this occurrence, or every occurrence of the same file, at another file.
        /// </summary>
        public void Replace(string fileName, bool replaceAll)
        {
            var original = ReferencedDocumentDescriptor.FullDocumentName;
            var occurrences = replaceAll
                ? _assembly.ComponentDefinition.Occurrences.Where(o => string.Equals(o.ReferencedDocumentDescriptor.FullDocumentName, original, StringComparison.OrdinalIgnoreCase)).ToList()
                : new[] { this }.ToList();
            foreach (var occurrence in occurrences)
                occurrence.ReferencedDocumentDescriptor.ReferencedFileDescriptor.ReplaceReference(fileName);
        }
    }
}
