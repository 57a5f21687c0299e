// Stand-in for the PDM desktop client's contract of a view or preview control.
namespace Connectivity.Explorer.Framework
{
    public interface IExplorerControl : ActiveControlObject
    {
        void Activate(IExplorerObject activatedObject);

        void Deactivate();

        void Refresh();

        void SetSelection(IExplorerObject selection, SetSelectionCallback callback);

        ISelectionProvider SelectionProvider { get; }
    }
}
