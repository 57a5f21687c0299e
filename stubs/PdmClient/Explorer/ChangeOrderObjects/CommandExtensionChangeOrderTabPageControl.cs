// Stand-in for the PDM desktop client's change-order objects: base of extension tabs of the change-order dialog.
using System.Windows.Forms;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class CommandExtensionChangeOrderTabPageControl : UserControl
    {
    }
}
