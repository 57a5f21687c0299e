// Stand-in for the PDM desktop client's document explorer part: the file viewer with markup.
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    public class FileViewMarkupControl : UserControl
    {
    }
}
