// Stand-in for the PDM desktop client's document explorer part: a sub-tab that can navigate to an object.
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Document
{
    public interface INavigateObjectHandler
    {
        void NavigateObject(IExplorerObject explorerObj);
    }
}
