// Stand-in for the PDM desktop client's application base: usage records of commands, kept in memory (nothing is sent anywhere).
using System.Collections.Generic;

namespace Connectivity.Application.VaultBase
{
    public class CIPService
    {
        private static readonly CIPService s_instance = new CIPService();
        private readonly List<string> m_executedCommands = new List<string>();

        public static CIPService GetInstance()
        {
            return s_instance;
        }

        public IList<string> ExecutedCommands
        {
            get { return m_executedCommands; }
        }

        public void RecordCommandExecuted(string commandId, CommandContext context)
        {
            m_executedCommands.Add(commandId);
        }
    }
}
