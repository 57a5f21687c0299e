// Stand-in for the PDM desktop client's explorer framework: navigation helpers.
namespace Connectivity.Explorer.Framework
{
    public static class FrameworkUtils
    {
    }
}
