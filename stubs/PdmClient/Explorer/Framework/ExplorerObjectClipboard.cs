// Stand-in for the PDM desktop client's explorer framework: the explorer's view of the clipboard.
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public static class ExplorerObjectClipboard
    {
        /// <summary>The clipboard's data, or null when the clipboard can not be read.</summary>
        public static IDataObject GetDataObject()
        {
            try
            {
                return Clipboard.GetDataObject();
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
