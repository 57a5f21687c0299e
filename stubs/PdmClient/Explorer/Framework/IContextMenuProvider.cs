// Stand-in for the PDM desktop client's contract of a control that offers its own context menu.
namespace Connectivity.Explorer.Framework
{
    public interface IContextMenuProvider
    {
        DevExpress.XtraBars.PopupMenu GetContextMenu();
    }
}
