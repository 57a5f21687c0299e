// Stand-in for the PDM desktop client's foundation controls: a drop-down tree with check boxes.
using System.Windows.Forms;

namespace Connectivity.Explorer.Foundation.Controls
{
    public class CheckedTreeComboBox : UserControl
    {
    }
}
