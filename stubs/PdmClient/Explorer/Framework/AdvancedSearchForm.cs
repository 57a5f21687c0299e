// Stand-in for the PDM desktop client's explorer framework: the search dialog.
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class AdvancedSearchForm : Form
    {
    }
}
