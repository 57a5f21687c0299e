// Stand-in for the 3D CAD program's API: EventTimingEnum.
namespace Inventor
{
    public enum EventTimingEnum
    {
        kBefore,
        kAfter,
        kAbort,
    }
}
