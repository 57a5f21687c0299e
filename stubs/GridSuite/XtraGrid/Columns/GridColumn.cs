// Stand-in for the grid suite's grid column: the field of the rows it shows, its caption, place
// and editor. A column whose visible index was never given is shown after the others.
using System.ComponentModel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn : Component
    {
        internal const int UnsetVisibleIndex = int.MinValue;

        private readonly OptionsColumn m_optionsColumn;
        private string m_caption;
        private string m_fieldName = string.Empty;
        private int m_visibleIndex = UnsetVisibleIndex;
        private int m_width = 75;
        private RepositoryItem m_columnEdit;

        public GridColumn()
        {
            m_optionsColumn = new OptionsColumn(Changed);
        }

        public string Name { get; set; }

        /// <summary>The header text; the field name until one is given.</summary>
        public string Caption
        {
            get { return m_caption ?? m_fieldName; }
            set { m_caption = value; Changed(); }
        }

        public string FieldName
        {
            get { return m_fieldName; }
            set { m_fieldName = value ?? string.Empty; Changed(); }
        }

        public bool Visible
        {
            get { return m_visibleIndex >= 0; }
            set
            {
                if (value != Visible)
                {
                    m_visibleIndex = value ? int.MaxValue : -1;
                    Changed();
                }
            }
        }

        /// <summary>The place among the shown columns; negative hides the column.</summary>
        public int VisibleIndex
        {
            get { return m_visibleIndex == UnsetVisibleIndex ? -1 : m_visibleIndex; }
            set { m_visibleIndex = value; Changed(); }
        }

        public int Width
        {
            get { return m_width; }
            set { m_width = value; Changed(); }
        }

        public RepositoryItem ColumnEdit
        {
            get { return m_columnEdit; }
            set { m_columnEdit = value; Changed(); }
        }

        public OptionsColumn OptionsColumn
        {
            get { return m_optionsColumn; }
        }

        public GridView View { get; internal set; }

        internal bool VisibleIndexUnset
        {
            get { return m_visibleIndex == UnsetVisibleIndex; }
        }

        /// <summary>Makes a column added without a place the last shown one.</summary>
        internal void ShowLast(int visibleIndex)
        {
            m_visibleIndex = visibleIndex;
        }

        private void Changed()
        {
            if (View != null)
            {
                View.LayoutChanged();
            }
        }
    }
}
