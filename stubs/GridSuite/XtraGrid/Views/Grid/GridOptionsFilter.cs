// Stand-in for the grid suite's grid view options: the filter switches of a grid view; a change is applied to the grid at once.
using System;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsFilter
    {
        private readonly Action m_changed;
        private bool m_allowFilterEditor = true;

        internal GridOptionsFilter(Action changed)
        {
            m_changed = changed;
        }

        public bool AllowFilterEditor
        {
            get { return m_allowFilterEditor; }
            set { m_allowFilterEditor = value; m_changed(); }
        }
    }
}
