// Stand-in for the PDM desktop client's common utilities: grid column helpers.
namespace Connectivity.Common.Utils
{
    public static class GridColUtils
    {
    }
}
