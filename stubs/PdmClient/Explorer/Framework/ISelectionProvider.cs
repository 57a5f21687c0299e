// Stand-in for the PDM desktop client's selection provider contract.
namespace Connectivity.Explorer.Framework
{
    public interface ISelectionProvider
    {
        ExplorerSelectionSet Selection { get; }
    }
}
