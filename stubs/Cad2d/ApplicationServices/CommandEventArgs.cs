// Stand-in for the 2D CAD program's command event data.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class CommandEventArgs : EventArgs
    {
        public CommandEventArgs(string globalCommandName)
        {
            GlobalCommandName = globalCommandName;
        }

        public string GlobalCommandName { get; }
    }
}
