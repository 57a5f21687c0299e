// Stand-in for the PDM desktop client's context of an extension command: the selection it runs on.
using System.Collections.Generic;

namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public interface ICommandContext
    {
        IApplication Application { get; }

        IEnumerable<ISelection> CurrentSelectionSet { get; }
    }
}
