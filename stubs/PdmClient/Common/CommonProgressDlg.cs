// Stand-in for the PDM desktop client's common controls: a progress dialog over a background worker.
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class CommonProgressDlg : Form
    {
    }
}
