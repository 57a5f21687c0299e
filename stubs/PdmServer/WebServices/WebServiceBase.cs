// Stand-in for the PDM server's web-service proxies: each service works on its server's store for the signed-in user.
using PdmServer.Store;

namespace Autodesk.Connectivity.WebServices
{
    public abstract class WebServiceBase
    {
        public PdmStore Store { get; set; }

        public long UserId { get; set; }
    }
}
