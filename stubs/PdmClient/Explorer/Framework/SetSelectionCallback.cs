// Stand-in for the PDM desktop client's callback that reports whether a selection was taken.
namespace Connectivity.Explorer.Framework
{
    public delegate void SetSelectionCallback(bool selected);
}
