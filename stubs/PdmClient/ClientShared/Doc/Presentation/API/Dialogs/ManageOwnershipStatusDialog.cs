// Stand-in for the PDM desktop client's ownership dialogs: the result of an ownership transfer.
using System.Windows.Forms;

namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class ManageOwnershipStatusDialog : Form
    {
    }
}
