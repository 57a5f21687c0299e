// Stand-in for the PDM desktop client's module contract: a part of the client that registers its commands, previews and pages when the client loads it.
namespace Connectivity.Explorer.Framework
{
    public interface IExplorerModule
    {
        void Load(ExplorerApplication application);
    }
}
