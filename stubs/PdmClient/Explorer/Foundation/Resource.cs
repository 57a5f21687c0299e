// Stand-in for the PDM desktop client's foundation part: its texts.
namespace Connectivity.Explorer.Foundation
{
    public static class Resource
    {
        public static string CheckedComboBox_ItemSeparator
        {
            get { return ", "; }
        }

        public static string NoneSelected
        {
            get { return "(None)"; }
        }
    }
}
