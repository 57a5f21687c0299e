// Stand-in for the PDM desktop client's document explorer part: the list of attached files.
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    public class FileAttachmentControl : UserControl
    {
    }
}
