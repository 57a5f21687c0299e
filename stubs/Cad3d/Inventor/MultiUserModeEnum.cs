// Stand-in for the 3D CAD program's API: MultiUserModeEnum.
namespace Inventor
{
    public enum MultiUserModeEnum
    {
        kSingleUserMode,
        kVaultMode,
    }
}
