// Stand-in for the PDM desktop client's explorer framework: the list of reasons an operation was refused.
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class RestrictionsDialog : Form
    {
    }
}
