// Stand-in for the PDM desktop client's ownership dialogs: choose a workgroup to own entities.
using System.Windows.Forms;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class ManageOwnershipForm : Form
    {
    }
}
