// Stand-in for the grid suite's grid view options: the detail switches; the view applies them to the grid when it fills it.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }
}
