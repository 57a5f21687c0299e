// Stand-in for the PDM desktop client's document explorer part: picks a folder.
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    public class SelectFolderDialog : Form
    {
    }
}
