// Stand-in for the PDM desktop client's command site: a menu or toolbar place holding extension commands.
using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public class CommandSite
    {
        public CommandSite(string id, string label)
        {
            Id = id;
            Label = label;
        }

        public string Id { get; }

        public string Label { get; }

        public CommandSiteLocation Location { get; set; }

        public List<CommandItem> Commands { get; } = new List<CommandItem>();

        public void AddCommand(CommandItem command)
        {
            Commands.Add(command);
        }
    }
}
