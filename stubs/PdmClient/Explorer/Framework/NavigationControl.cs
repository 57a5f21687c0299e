// Stand-in for the PDM desktop client's navigation pane (the folder tree).
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class NavigationControl : TreeView
    {
        public event EventHandler Refreshing;

        public void RefreshControl()
        {
            EventHandler handler = Refreshing;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
