// Stand-in for the 3D CAD program's API: ObjectTypeEnum.
namespace Inventor
{
    public enum ObjectTypeEnum
    {
        kPartComponentDefinitionObject,
        kAssemblyComponentDefinitionObject,
    }
}
