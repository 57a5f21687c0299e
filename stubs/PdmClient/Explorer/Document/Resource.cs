// Stand-in for the PDM desktop client's document explorer part: its texts.
namespace Connectivity.Explorer.Document
{
    public static class Resource
    {
        public static string itemsLostFromSelectionSet
        {
            get { return "Some of the selected files are not checked out and were left out."; }
        }
    }
}
