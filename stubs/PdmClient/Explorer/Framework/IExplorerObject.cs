// Stand-in for the PDM desktop client's explorer object contract: anything the explorer lists and selects.
namespace Connectivity.Explorer.Framework
{
    public interface IExplorerObject
    {
        string Name { get; }
    }
}
