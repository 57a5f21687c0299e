// Stand-in for the grid suite's columns of a grid view, found by index or by field name.
using System.Collections.ObjectModel;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly GridView m_view;

        internal GridColumnCollection(GridView view)
        {
            m_view = view;
        }

        /// <summary>The column of a field, or null.</summary>
        public GridColumn this[string fieldName]
        {
            get { return ColumnByFieldName(fieldName); }
        }

        public GridColumn ColumnByFieldName(string fieldName)
        {
            foreach (GridColumn column in this)
            {
                if (column.FieldName == fieldName)
                {
                    return column;
                }
            }
            return null;
        }

        public void AddRange(GridColumn[] columns)
        {
            foreach (GridColumn column in columns)
            {
                Add(column);
            }
        }

        /// <summary>Adds a shown column for a field.</summary>
        public GridColumn AddField(string fieldName)
        {
            // Shown here only because InsertItem places it last; the grid suite's AddField leaves
            // the new column hidden, and its AddVisible shows one.
            GridColumn column = new GridColumn();
            column.FieldName = fieldName;
            Add(column);
            return column;
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            base.InsertItem(index, item);
            // A column added with no visible index is shown last here; in the grid suite a new
            // column stays hidden until it is made visible.
            if (item.VisibleIndexUnset)
            {
                int last = -1;
                foreach (GridColumn column in this)
                {
                    if (column != item && column.VisibleIndex > last)
                    {
                        last = column.VisibleIndex;
                    }
                }
                item.ShowLast(last + 1);
            }
            item.View = m_view;
            m_view.LayoutChanged();
        }

        protected override void RemoveItem(int index)
        {
            this[index].View = null;
            base.RemoveItem(index);
            m_view.LayoutChanged();
        }

        protected override void ClearItems()
        {
            foreach (GridColumn column in this)
            {
                column.View = null;
            }
            base.ClearItems();
            m_view.LayoutChanged();
        }

        protected override void SetItem(int index, GridColumn item)
        {
            this[index].View = null;
            base.SetItem(index, item);
            item.View = m_view;
            m_view.LayoutChanged();
        }
    }
}
