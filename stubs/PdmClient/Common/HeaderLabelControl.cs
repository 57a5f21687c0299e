// Stand-in for the PDM desktop client's common controls: a header line with a caption.
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class HeaderLabelControl : UserControl
    {
    }
}
