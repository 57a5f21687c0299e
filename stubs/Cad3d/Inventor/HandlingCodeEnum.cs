// Stand-in for the 3D CAD program's API: HandlingCodeEnum.
namespace Inventor
{
    public enum HandlingCodeEnum
    {
        kEventNotHandled,
        kEventHandled,
        kEventCanceled,
    }
}
