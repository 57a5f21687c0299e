// Stand-in for the 2D CAD program's modeless operation event data.
using System;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public class ModelessOperationEventArgs : EventArgs
    {
        public ModelessOperationEventArgs(string context)
        {
            Context = context;
        }

        public string Context { get; }
    }
}
