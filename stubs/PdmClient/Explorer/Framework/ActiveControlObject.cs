// Stand-in for the PDM desktop client's contract of a control that can be the active one for commands.
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public interface ActiveControlObject
    {
        Control Control { get; }

        ExplorerSelectionSet SelectionSet { get; }

        ICustomizer Customizer { get; }

        CommandProviderSet CommandProviders { get; }
    }
}
