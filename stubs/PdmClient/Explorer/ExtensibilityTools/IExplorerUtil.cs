// Stand-in for the PDM desktop client's helper object of an application.
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;

namespace Autodesk.Connectivity.Explorer.ExtensibilityTools
{
    public interface IExplorerUtil
    {
        void UpdateFileProperties(File file, Dictionary<PropDef, object> properties);
    }
}
