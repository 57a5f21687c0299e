// Stand-in for the grid suite's grid view options: the keyboard switches; the view applies them to the grid when it fills it.
namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsNavigation
    {
        public bool UseTabKey { get; set; } = true;

        public bool AutoFocusNewRow { get; set; }
    }
}
