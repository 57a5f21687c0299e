// Stand-in for the PDM desktop client's document commands: layouts of a relationship grid.
using System;

namespace Connectivity.Explorer.DocumentPS
{
    [Flags]
    public enum EViewOptions
    {
        FolderView = 1,
        DesignView = 2,
        ListView = 4
    }
}
