// Stand-in for the 3D CAD program's API: AddInTypeEnum.
namespace Inventor
{
    public enum AddInTypeEnum
    {
        kApplicationAddIn,
        kTranslationApplicationAddIn,
    }
}
