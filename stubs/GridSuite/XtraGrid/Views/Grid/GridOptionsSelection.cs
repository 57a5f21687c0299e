// Stand-in for the grid suite's grid view options: the selection switches of a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsSelection
    {
        private readonly Action m_changed;
        private bool m_multiSelect = false;
        private bool m_enableAppearanceFocusedCell = true;

        internal GridOptionsSelection(Action changed)
        {
            m_changed = changed;
        }

        public bool MultiSelect
        {
            get { return m_multiSelect; }
            set { m_multiSelect = value; m_changed(); }
        }

        public bool EnableAppearanceFocusedCell
        {
            get { return m_enableAppearanceFocusedCell; }
            set { m_enableAppearanceFocusedCell = value; m_changed(); }
        }
    }
}
