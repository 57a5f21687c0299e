// Stand-in for the PDM desktop client's document explorer part: the attached-file list with a file viewer.
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    public class FileAndViewControl : UserControl
    {
    }
}
