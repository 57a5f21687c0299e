// Stand-in for the PDM desktop client's document explorer part: the sub-tab the file viewer created.
using System;

namespace Connectivity.Explorer.Document
{
    public class TabPageControlCreatedEventAgrs : EventArgs
    {
        public TabPageControlCreatedEventAgrs(TabPageControl tabPageControl)
        {
            TabPageControl = tabPageControl;
        }

        public TabPageControl TabPageControl { get; private set; }
    }
}
