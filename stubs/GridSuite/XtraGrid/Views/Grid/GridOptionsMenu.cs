// Stand-in for the grid suite's grid view options: the menu switches of a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsMenu
    {
        private readonly Action m_changed;
        private bool m_enableColumnMenu = true;
        private bool m_enableFooterMenu = true;
        private bool m_enableGroupPanelMenu = true;

        internal GridOptionsMenu(Action changed)
        {
            m_changed = changed;
        }

        public bool EnableColumnMenu
        {
            get { return m_enableColumnMenu; }
            set { m_enableColumnMenu = value; m_changed(); }
        }

        public bool EnableFooterMenu
        {
            get { return m_enableFooterMenu; }
            set { m_enableFooterMenu = value; m_changed(); }
        }

        public bool EnableGroupPanelMenu
        {
            get { return m_enableGroupPanelMenu; }
            set { m_enableGroupPanelMenu = value; m_changed(); }
        }
    }
}
