// Stand-in for the grid suite's selection switches of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsSelection
    {
        public TreeListOptionsSelection()
        {
            EnableAppearanceFocusedCell = true;
        }

        public bool EnableAppearanceFocusedCell { get; set; }
    }
}
