// Stand-in for the grid suite's grid view options: what the user may rearrange; the view applies them to the grid when it fills it.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;

        public bool AllowFilter { get; set; } = true;

        public bool AllowGroup { get; set; } = true;

        public bool AllowSort { get; set; } = true;

        public bool AllowRowSizing { get; set; }
    }
}
