// Stand-in for the PDM desktop client's common controls: a notice that pops up at the screen corner.
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class ToastWindow : Form
    {
    }
}
