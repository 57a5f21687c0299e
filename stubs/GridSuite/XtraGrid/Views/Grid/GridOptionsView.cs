// Stand-in for the grid suite's grid view options: what a grid view shows; a change is applied to the grid at once.
using System;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsView
    {
        private readonly Action m_changed;
        private bool m_showGroupPanel = true;
        private bool m_showGroupedColumns = false;
        private bool m_showDetailButtons = true;
        private bool m_showColumnHeaders = true;
        private bool m_showIndicator = true;
        private ShowFilterPanelMode m_showFilterPanelMode = ShowFilterPanelMode.Default;
        private ShowButtonModeEnum m_showButtonMode = ShowButtonModeEnum.Default;

        internal GridOptionsView(Action changed)
        {
            m_changed = changed;
        }

        public bool ShowGroupPanel
        {
            get { return m_showGroupPanel; }
            set { m_showGroupPanel = value; m_changed(); }
        }

        public bool ShowGroupedColumns
        {
            get { return m_showGroupedColumns; }
            set { m_showGroupedColumns = value; m_changed(); }
        }

        public bool ShowDetailButtons
        {
            get { return m_showDetailButtons; }
            set { m_showDetailButtons = value; m_changed(); }
        }

        public bool ShowColumnHeaders
        {
            get { return m_showColumnHeaders; }
            set { m_showColumnHeaders = value; m_changed(); }
        }

        public bool ShowIndicator
        {
            get { return m_showIndicator; }
            set { m_showIndicator = value; m_changed(); }
        }

        public ShowFilterPanelMode ShowFilterPanelMode
        {
            get { return m_showFilterPanelMode; }
            set { m_showFilterPanelMode = value; m_changed(); }
        }

        public ShowButtonModeEnum ShowButtonMode
        {
            get { return m_showButtonMode; }
            set { m_showButtonMode = value; m_changed(); }
        }
    }
}
