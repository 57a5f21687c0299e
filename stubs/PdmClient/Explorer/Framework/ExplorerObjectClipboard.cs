// Stand-in for the PDM desktop client's explorer framework: the explorer's clipboard.
namespace Connectivity.Explorer.Framework
{
    public static class ExplorerObjectClipboard
    {
    }
}
