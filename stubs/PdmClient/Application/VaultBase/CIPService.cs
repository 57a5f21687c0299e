// Stand-in for the PDM desktop client's application base: usage records of commands, which are not kept (nothing is sent anywhere).
namespace Connectivity.Application.VaultBase
{
    public class CIPService
    {
        private static readonly CIPService s_instance = new CIPService();

        public static CIPService GetInstance()
        {
            return s_instance;
        }

        public void RecordCommandExecuted(string commandId, CommandContext context)
        {
        }
    }
}
