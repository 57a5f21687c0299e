// Stand-in for the PDM desktop client's application base: the application shell with its main window and product name.
using System.Windows.Forms;
using Connectivity.Explorer.Framework;

namespace Connectivity.Application.VaultBase
{
    public class CommonApp
    {
        private static readonly CommonApp s_instance = new CommonApp();

        public static CommonApp Instance
        {
            get { return s_instance; }
        }

        public Form MainForm
        {
            get { return ExplorerApp.Application.ExplorerForm; }
        }

        public string ProductName
        {
            get { return ExplorerApp.Application.Title; }
        }
    }
}
