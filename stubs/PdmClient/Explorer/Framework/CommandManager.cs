// Stand-in for the PDM desktop client's explorer framework: builds context menus out of the command configuration.
using System.Collections.Generic;

namespace Connectivity.Explorer.Framework
{
    public static class CommandManager
    {
        /// <summary>The menu with the given id, over the control's selection.</summary>
        public static ExplorerContextMenu CreateContextMenu(ActiveControlObject control, CommandConfiguration configuration, string menuId)
        {
            List<KeyValuePair<string, ExplorerCommand>> commands = new List<KeyValuePair<string, ExplorerCommand>>();
            foreach (string commandId in configuration.GetMenuCommands(menuId))
            {
                ExplorerCommand command = configuration.GetCommand(commandId);
                if (command != null)
                {
                    commands.Add(new KeyValuePair<string, ExplorerCommand>(commandId, command));
                }
            }
            return new ExplorerContextMenu(control, commands);
        }
    }
}
