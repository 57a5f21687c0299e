// Stand-in for the PDM desktop client's command configuration: the registered commands and the menus that list them.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public class CommandConfiguration
    {
        private readonly Dictionary<string, ExplorerCommand> m_commands = new Dictionary<string, ExplorerCommand>();
        private readonly Dictionary<string, List<string>> m_menus = new Dictionary<string, List<string>>();

        public IDictionary<string, ExplorerCommand> Commands
        {
            get { return m_commands; }
        }

        public void AddCommand(string commandId, ExplorerCommand command)
        {
            m_commands[commandId] = command;
        }

        public ExplorerCommand GetCommand(string commandId)
        {
            ExplorerCommand command;
            m_commands.TryGetValue(commandId, out command);
            return command;
        }

        /// <summary>Adds commands to a menu; the first command of a menu is its default.</summary>
        public void AddMenuCommands(string menuId, params string[] commandIds)
        {
            List<string> ids;
            if (!m_menus.TryGetValue(menuId, out ids))
            {
                ids = new List<string>();
                m_menus[menuId] = ids;
            }
            ids.AddRange(commandIds);
        }

        public IList<string> GetMenuCommands(string menuId)
        {
            List<string> ids;
            return m_menus.TryGetValue(menuId, out ids) ? ids : new List<string>();
        }
    }
}
