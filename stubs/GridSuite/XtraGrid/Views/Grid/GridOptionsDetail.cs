// Stand-in for the grid suite's grid view options: the detail switches of a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsDetail
    {
        private readonly Action m_changed;
        private bool m_enableMasterViewMode = true;

        internal GridOptionsDetail(Action changed)
        {
            m_changed = changed;
        }

        public bool EnableMasterViewMode
        {
            get { return m_enableMasterViewMode; }
            set { m_enableMasterViewMode = value; m_changed(); }
        }
    }
}
