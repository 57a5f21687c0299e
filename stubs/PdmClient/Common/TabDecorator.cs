// Stand-in for the PDM desktop client's common controls: gives a tab control the client's look.
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class TabDecorator
    {
        public TabDecorator(TabControl tabControl)
        {
            TabControl = tabControl;
            tabControl.Appearance = TabAppearance.Normal;
        }

        public TabControl TabControl { get; private set; }
    }
}
