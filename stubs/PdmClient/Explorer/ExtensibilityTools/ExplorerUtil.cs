// Stand-in for the PDM desktop client's helper object of an application.
using Autodesk.Connectivity.Explorer.Extensibility;

namespace Autodesk.Connectivity.Explorer.ExtensibilityTools
{
    public class ExplorerUtil : IExplorerUtil
    {
        public ExplorerUtil(IApplication application)
        {
            Application = application;
        }

        public IApplication Application { get; }
    }
}
