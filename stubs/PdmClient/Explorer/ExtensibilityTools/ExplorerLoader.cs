// Stand-in for the PDM desktop client's loader of the helper object of an application.
using Autodesk.Connectivity.Explorer.Extensibility;

namespace Autodesk.Connectivity.Explorer.ExtensibilityTools
{
    public static class ExplorerLoader
    {
        public static IExplorerUtil GetExplorerUtil(IApplication application)
        {
            return new ExplorerUtil(application);
        }
    }
}
