// Stand-in for the PDM desktop client's application base: holds the running client.
namespace Connectivity.Application.VaultBase
{
    public static class VaultExplorerAppBase
    {
        private static readonly ApplicationClass s_instance = new ApplicationClass();

        public static ApplicationClass Instance
        {
            get { return s_instance; }
        }
    }
}
