// Stand-in for the 3D CAD program's API: the definition of a part; its material shows in the "Material" property.
namespace Inventor
{
    public class PartComponentDefinition : ComponentDefinition
    {
        private readonly PartDocument _document;

        internal PartComponentDefinition(PartDocument document)
            : base(document, ObjectTypeEnum.kPartComponentDefinitionObject)
        {
            _document = document;
        }

        public bool IsContentMember { get; set; }

        public bool IsiPartMember { get; }

        public bool IsiPartFactory { get; }

        public iPartMember iPartMember { get; } = new iPartMember();

        public Material Material
        {
            get => _document.Materials[(string)_document.MaterialProperty.Value];
            set => _document.MaterialProperty.Value = value.Name;
        }
    }
}
