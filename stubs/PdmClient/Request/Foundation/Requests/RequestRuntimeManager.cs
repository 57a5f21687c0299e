// Stand-in for the PDM desktop client's request layer: the runtime that holds the request executor.
namespace Connectivity.Request.Foundation.Requests
{
    public class RequestRuntimeManager
    {
        private static readonly RequestRuntimeManager s_instance = new RequestRuntimeManager();
        private readonly RequestExecutor m_executor = new RequestExecutor();

        public static RequestRuntimeManager Instance
        {
            get { return s_instance; }
        }

        public RequestExecutor RequestExecutor
        {
            get { return m_executor; }
        }
    }
}
