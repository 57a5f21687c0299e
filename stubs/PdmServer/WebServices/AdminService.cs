// Stand-in for the PDM server's administration service over the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class AdminService : WebServiceBase
    {
        public ServerCfg GetServerConfiguration()
        {
            return new ServerCfg { CtntSrcArray = Store.CtntSrcs.ToArray() };
        }
    }
}
