// Stand-in for the PDM desktop client's arguments of an extension command.
using System;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public class CommandItemEventArgs : EventArgs
    {
        public CommandItemEventArgs(ICommandContext context)
        {
            Context = context;
        }

        public ICommandContext Context { get; }
    }
}
