// Stand-in for the PDM desktop client's notice that explorer objects changed.
using System;

namespace Connectivity.Explorer.Framework
{
    public class DataChangeEventArgs : EventArgs
    {
        public DataChangeEventArgs(ExplorerChangeList changeList)
        {
            ChangeList = changeList;
        }

        public ExplorerChangeList ChangeList { get; private set; }
    }
}
