// Stand-in for the PDM desktop client's foundation settings controls: editor of an e-mail subject and body.
using System.Windows.Forms;

namespace Connectivity.Explorer.Foundation.Admin
{
    public class EmailTemplateControl : UserControl
    {
    }
}
