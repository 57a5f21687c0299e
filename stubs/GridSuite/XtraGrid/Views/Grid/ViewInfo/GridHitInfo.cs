// Stand-in for the grid suite's answer to what lies under a point of a grid.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public class GridHitInfo
    {
        public GridHitInfo(bool inRow, int rowHandle, GridColumn column)
        {
            InRow = inRow;
            RowHandle = rowHandle;
            Column = column;
        }

        public bool InRow { get; private set; }

        public int RowHandle { get; private set; }

        public GridColumn Column { get; private set; }
    }
}
