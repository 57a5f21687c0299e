// Stand-in for the 3D CAD program's API: an assembly document; each reference is an occurrence.
namespace Inventor
{
    public class AssemblyDocument : Document
    {
        internal AssemblyDocument(Application application, string newName)
            : base(application, DocumentTypeEnum.kAssemblyDocumentObject, newName, ".iam")
        {
            ComponentDefinition = new AssemblyComponentDefinition(this);
        }

        public AssemblyComponentDefinition ComponentDefinition { get; }

        internal override void OnReferenceAdded(DocumentDescriptor descriptor)
        {
            ComponentDefinition.Occurrences.Add(new ComponentOccurrence(this, descriptor));
        }
    }
}
