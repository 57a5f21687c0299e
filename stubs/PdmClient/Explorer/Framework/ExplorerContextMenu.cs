// Stand-in for the PDM desktop client's explorer framework: a context menu of configured commands.
namespace Connectivity.Explorer.Framework
{
    public class ExplorerContextMenu
    {
    }
}
