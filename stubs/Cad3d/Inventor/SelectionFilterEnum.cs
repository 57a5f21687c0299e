// Stand-in for the 3D CAD program's API: SelectionFilterEnum.
namespace Inventor
{
    public enum SelectionFilterEnum
    {
        kAssemblyOccurrenceFilter,
    }
}
