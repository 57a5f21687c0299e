// Stand-in for the 3D CAD program's API: IOMechanismEnum.
namespace Inventor
{
    public enum IOMechanismEnum
    {
        kUnspecifiedIOMechanism,
        kFileBrowseIOMechanism,
    }
}
