// Stand-in for the 3D CAD program's API: ButtonDisplayEnum.
namespace Inventor
{
    public enum ButtonDisplayEnum
    {
        kDisplayTextInLearningMode,
        kAlwaysDisplayText,
        kNoTextWithIcon,
    }
}
