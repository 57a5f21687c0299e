// Stand-in for the grid suite's view switches of a tree list.
namespace DevExpress.XtraTreeList
{
    public class TreeListOptionsView
    {
        public TreeListOptionsView()
        {
            FocusRectStyle = DrawFocusRectStyle.CellFocus;
        }

        public DrawFocusRectStyle FocusRectStyle { get; set; }
    }
}
