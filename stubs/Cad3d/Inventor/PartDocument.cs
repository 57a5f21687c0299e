// Stand-in for the 3D CAD program's API: a part document.
namespace Inventor
{
    public class PartDocument : Document
    {
        internal PartDocument(Application application, string newName)
            : base(application, DocumentTypeEnum.kPartDocumentObject, newName, ".ipt")
        {
            Materials = new Materials("Generic", "Steel", "Aluminum", "Copper", "ABS Plastic");
            MaterialProperty = FilePropertySets["Design Tracking Properties"].Add("Generic", "Material");
            ComponentDefinition = new PartComponentDefinition(this);
            FilePropertySets.Dirty = false;
        }

        internal Property MaterialProperty { get; }

        public PartComponentDefinition ComponentDefinition { get; }

        public Materials Materials { get; }

        /// <summary>
        /// Files a derived part is made from.
        /// </summary>
        public FileDescriptorsEnumerator ReferencedFileDescriptors { get; } = new FileDescriptorsEnumerator();
    }
}
