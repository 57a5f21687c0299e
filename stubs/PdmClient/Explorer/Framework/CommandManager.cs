// Stand-in for the PDM desktop client's explorer framework: builds context menus of configured commands.
namespace Connectivity.Explorer.Framework
{
    public static class CommandManager
    {
    }
}
