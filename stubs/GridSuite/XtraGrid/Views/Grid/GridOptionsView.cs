// Stand-in for the grid suite's grid view options: what is shown; the view applies them to the grid when it fills it.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;

        public bool ShowGroupedColumns { get; set; }

        public bool ShowDetailButtons { get; set; } = true;

        public bool ShowColumnHeaders { get; set; } = true;

        public bool ShowIndicator { get; set; } = true;

        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }

        public ShowButtonModeEnum ShowButtonMode { get; set; }
    }
}
