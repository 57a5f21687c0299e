// Stand-in for the PDM desktop client's extension interface: the class the client loads from an extension.
using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public interface IExplorerExtension
    {
        void OnStartup(IApplication application);

        void OnLogOn(IApplication application);

        void OnLogOff(IApplication application);

        IEnumerable<CommandSite> CommandSites();
    }
}
