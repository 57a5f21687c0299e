// Stand-in for the PDM desktop client's explorer framework: extension tab pages registered per entity type.
namespace Connectivity.Explorer.Framework
{
    public static class TabManager
    {
    }
}
