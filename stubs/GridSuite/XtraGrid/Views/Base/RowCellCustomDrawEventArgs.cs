// Stand-in for the grid suite's arguments of drawing one cell: set Handled when the handler drew
// the whole content.
using System;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base
{
    public class RowCellCustomDrawEventArgs : EventArgs
    {
        public RowCellCustomDrawEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance, GridColumn column, int rowHandle, object cellValue, string displayText)
        {
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance;
            Column = column;
            RowHandle = rowHandle;
            CellValue = cellValue;
            DisplayText = displayText;
        }

        public Graphics Graphics { get; private set; }

        public Rectangle Bounds { get; private set; }

        public AppearanceObject Appearance { get; private set; }

        public GridColumn Column { get; private set; }

        public int RowHandle { get; private set; }

        public object CellValue { get; private set; }

        /// <summary>
        /// A text set here is never drawn in this stub; DevExpress draws it when Handled stays
        /// false.
        /// </summary>
        public string DisplayText { get; set; }

        public bool Handled { get; set; }
    }
}
