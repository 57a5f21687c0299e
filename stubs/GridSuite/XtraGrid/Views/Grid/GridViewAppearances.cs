// Stand-in for the grid suite's appearances of a grid view; the focused cell's colours become the
// grid's selection colours where their options say so.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridViewAppearances
    {
        private readonly AppearanceObject m_focusedCell = new AppearanceObject();

        public AppearanceObject FocusedCell
        {
            get { return m_focusedCell; }
        }
    }
}
