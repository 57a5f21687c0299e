// Stand-in for the PDM desktop client's document explorer part: base of sub-tabs of the file viewer.
using System.Windows.Forms;

namespace Connectivity.Explorer.Document
{
    public class TabPageControl : UserControl
    {
        public virtual string Label
        {
            get { return Name; }
        }

        public virtual string HelpContext
        {
            get { return string.Empty; }
        }
    }
}
