// Stand-in for the PDM desktop client's kinds of command site.
namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public enum CommandSiteLocationType
    {
        Menu,
        Toolbar,
        ContextMenu
    }
}
