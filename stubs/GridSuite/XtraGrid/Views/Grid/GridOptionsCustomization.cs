// Stand-in for the grid suite's grid view options: what the user may rearrange in a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsCustomization
    {
        private readonly Action m_changed;
        private bool m_allowColumnMoving = true;
        private bool m_allowFilter = true;
        private bool m_allowGroup = true;
        private bool m_allowSort = true;
        private bool m_allowRowSizing = false;

        internal GridOptionsCustomization(Action changed)
        {
            m_changed = changed;
        }

        public bool AllowColumnMoving
        {
            get { return m_allowColumnMoving; }
            set { m_allowColumnMoving = value; m_changed(); }
        }

        public bool AllowFilter
        {
            get { return m_allowFilter; }
            set { m_allowFilter = value; m_changed(); }
        }

        public bool AllowGroup
        {
            get { return m_allowGroup; }
            set { m_allowGroup = value; m_changed(); }
        }

        public bool AllowSort
        {
            get { return m_allowSort; }
            set { m_allowSort = value; m_changed(); }
        }

        public bool AllowRowSizing
        {
            get { return m_allowRowSizing; }
            set { m_allowRowSizing = value; m_changed(); }
        }
    }
}
