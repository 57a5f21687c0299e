// Stand-in for the grid suite's grid view options: the editing switches; the view applies them to the grid when it fills it.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;

        public bool AutoSelectAllInEditor { get; set; } = true;
    }
}
