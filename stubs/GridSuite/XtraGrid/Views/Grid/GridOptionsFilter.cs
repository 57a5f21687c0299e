// Stand-in for the grid suite's grid view options: the filter switches; the view applies them to the grid when it fills it.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFilter
    {
        public bool AllowFilterEditor { get; set; } = true;
    }
}
