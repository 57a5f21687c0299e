// Stand-in for the PDM desktop client's extension command: shown for its selection types, runs its Execute handlers.
using System;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public class CommandItem
    {
        public CommandItem(string id, string label)
        {
            Id = id;
            Label = label;
        }

        public string Id { get; }

        public string Label { get; }

        public SelectionTypeId[] NavigationTypes { get; set; }

        public PaintStyle PaintStyle { get; set; }

        public event EventHandler<CommandItemEventArgs> Execute;

        /// <summary>
        /// What the client does when the user picks the command.
        /// </summary>
        public void Run(ICommandContext context)
        {
            Execute?.Invoke(this, new CommandItemEventArgs(context));
        }
    }
}
