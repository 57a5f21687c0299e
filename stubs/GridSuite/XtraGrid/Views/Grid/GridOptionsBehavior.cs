// Stand-in for the grid suite's grid view options: the editing switches of a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        private readonly Action m_changed;
        private bool m_editable = true;
        private bool m_autoSelectAllInEditor = true;

        internal GridOptionsBehavior(Action changed)
        {
            m_changed = changed;
        }

        public bool Editable
        {
            get { return m_editable; }
            set { m_editable = value; m_changed(); }
        }

        public bool AutoSelectAllInEditor
        {
            get { return m_autoSelectAllInEditor; }
            set { m_autoSelectAllInEditor = value; m_changed(); }
        }
    }
}
