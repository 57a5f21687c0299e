// Stand-in for the PDM desktop client's request layer: runs requests against the signed-in server.
using Connectivity.Application.VaultBase;

namespace Connectivity.Request.Foundation
{
    public class RequestExecutor
    {
        public void Execute(IRequest request)
        {
            request.Run(ConnectionManager.Instance.Connection);
        }
    }
}
