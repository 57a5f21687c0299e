// Stand-in for the grid suite's grid view options: the keyboard switches of a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsNavigation
    {
        private readonly Action m_changed;
        private bool m_useTabKey = true;
        private bool m_autoFocusNewRow = false;

        internal GridOptionsNavigation(Action changed)
        {
            m_changed = changed;
        }

        public bool UseTabKey
        {
            get { return m_useTabKey; }
            set { m_useTabKey = value; m_changed(); }
        }

        public bool AutoFocusNewRow
        {
            get { return m_autoFocusNewRow; }
            set { m_autoFocusNewRow = value; m_changed(); }
        }
    }
}
