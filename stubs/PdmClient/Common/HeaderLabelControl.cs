// Stand-in for the PDM desktop client's common controls: a caption line over a group of settings.
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class HeaderLabelControl : Label
    {
        public HeaderLabelControl()
        {
            Font = new Font(SystemFonts.DefaultFont, FontStyle.Bold);
            BorderStyle = BorderStyle.None;
            AutoSize = false;
            Height = 20;
        }
    }
}
