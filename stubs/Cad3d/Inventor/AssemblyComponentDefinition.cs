// Stand-in for the 3D CAD program's API: the definition of an assembly.
namespace Inventor
{
    public class AssemblyComponentDefinition : ComponentDefinition
    {
        internal AssemblyComponentDefinition(AssemblyDocument document)
            : base(document, ObjectTypeEnum.kAssemblyComponentDefinitionObject)
        {
            Occurrences = new ComponentOccurrences(document);
        }

        public bool IsiAssemblyMember { get; }

        public bool IsiAssemblyFactory { get; }

        public ComponentOccurrences Occurrences { get; }
    }
}
