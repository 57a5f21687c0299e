// Stand-in for the grid suite's grid view options: the selection switches; the view applies them to the grid when it fills it.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }

        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }
}
