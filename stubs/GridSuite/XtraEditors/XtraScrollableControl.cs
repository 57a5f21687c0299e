// Stand-in for the grid suite's scrollable panel, on a WinForms scrollable control.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }
}
