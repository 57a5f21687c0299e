// Stand-in for the PDM desktop client's explorer framework: fills a grid with explorer objects, one row each, one column per property.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace Connectivity.Explorer.Framework
{
    public class GridDriver : ExplorerObjectDriver
    {
        public const string NameColumn = "Name";

        private readonly GridControl m_gridControl;
        private readonly List<IExplorerObject> m_objects = new List<IExplorerObject>();
        private readonly Dictionary<DataRow, IExplorerObject> m_rowObjects = new Dictionary<DataRow, IExplorerObject>();

        public GridDriver(GridControl gridControl, string contextName)
            : base(contextName)
        {
            m_gridControl = gridControl;
            GridView view = View;
            if (view != null)
            {
                view.ValidatingEditor += new BaseContainerValidateEditorEventHandler(OnValidateEditor);
                view.MouseUp += new MouseEventHandler(OnGridMouseUp);
                view.SelectionChanged += new SelectionChangedEventHandler(OnSelectionChanged);
                view.FocusedRowChanged += new FocusedRowChangedEventHandler(OnFocusedRowChanged);
            }
        }

        public string EmptyGridMessage { get; set; }

        private GridView View
        {
            get { return m_gridControl.MainView as GridView; }
        }

        public void AddObjects(IEnumerable objects)
        {
            foreach (object obj in objects)
            {
                m_objects.Add((IExplorerObject)obj);
            }
        }

        public override void ClearObjects()
        {
            m_objects.Clear();
        }

        /// <summary>
        /// Shows the objects: a name column, a column per property of the provider and per column of the grid
        /// state, each editable as the state's column setup says.
        /// </summary>
        public void Apply()
        {
            List<string> keys = new List<string>();
            keys.Add(NameColumn);
            if (m_propertyProvider != null)
            {
                foreach (string key in m_propertyProvider.Definitions.Keys)
                {
                    if (!keys.Contains(key))
                    {
                        keys.Add(key);
                    }
                }
            }
            foreach (GridState.GridColumnData column in Customizer.State.Columns)
            {
                if (!keys.Contains(column.PropertyKey))
                {
                    keys.Add(column.PropertyKey);
                }
            }

            DataTable table = new DataTable(ContextName);
            foreach (string key in keys)
            {
                table.Columns.Add(key, typeof(object));
            }
            m_rowObjects.Clear();
            foreach (IExplorerObject obj in m_objects)
            {
                DataRow row = table.NewRow();
                foreach (string key in keys)
                {
                    object value = m_propertyProvider != null ? m_propertyProvider.GetValue(obj, key) : PropertyProvider.ReadMember(obj, key);
                    row[key] = value ?? DBNull.Value;
                }
                table.Rows.Add(row);
                m_rowObjects[row] = obj;
            }

            GridView view = View;
            if (view != null)
            {
                view.Columns.Clear();
            }
            m_gridControl.DataSource = table;
            if (view != null)
            {
                foreach (GridColumn column in view.Columns)
                {
                    GridState.ColumnMetaData metaData;
                    column.OptionsColumn.AllowEdit = Customizer.State.ColumnSetupInfo.TryGetValue(column.FieldName, out metaData) && metaData.Editable;
                }
            }
            UpdateSelectionSet(GetSelectedObjects());
            RaisePopulateComplete();
        }

        public IExplorerObject GetRowExplorerObject(int rowHandle)
        {
            GridView view = View;
            DataRow row = view != null ? view.GetDataRow(rowHandle) : null;
            IExplorerObject obj;
            return row != null && m_rowObjects.TryGetValue(row, out obj) ? obj : null;
        }

        public IExplorerObject GetFocusedObject()
        {
            GridView view = View;
            return view != null ? GetRowExplorerObject(view.FocusedRowHandle) : null;
        }

        public IList<IExplorerObject> GetSelectedObjects()
        {
            List<IExplorerObject> selected = new List<IExplorerObject>();
            GridView view = View;
            if (view != null)
            {
                foreach (int rowHandle in view.GetSelectedRows())
                {
                    IExplorerObject obj = GetRowExplorerObject(rowHandle);
                    if (obj != null)
                    {
                        selected.Add(obj);
                    }
                }
            }
            return selected;
        }

        /// <summary>Focuses and selects the row of the given object; tells the callback whether it was found.</summary>
        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            GridView view = View;
            bool found = false;
            if (view != null)
            {
                for (int rowHandle = 0; rowHandle < view.RowCount; rowHandle++)
                {
                    if (Equals(GetRowExplorerObject(rowHandle), selection))
                    {
                        view.ClearSelection();
                        view.FocusedRowHandle = rowHandle;
                        view.SelectRow(rowHandle);
                        found = true;
                        break;
                    }
                }
            }
            if (callback != null)
            {
                callback(found);
            }
        }

        /// <summary>Refuses a value that does not convert to the type of the values already in the column.</summary>
        protected virtual void OnValidateEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            GridView view = View;
            if (view == null || view.FocusedColumn == null || e.Value == null)
            {
                return;
            }
            object current = view.GetRowCellValue(view.FocusedRowHandle, view.FocusedColumn);
            if (current == null || current is DBNull)
            {
                return;
            }
            try
            {
                Convert.ChangeType(e.Value, current.GetType());
            }
            catch (Exception)
            {
                e.Valid = false;
            }
        }

        /// <summary>A right click puts the row under the mouse into the selection's override, as the host's menus use it.</summary>
        protected virtual void OnGridMouseUp(object sender, MouseEventArgs e)
        {
            GridView view = View;
            if (view == null || m_selectionSet == null || e.Button != MouseButtons.Right)
            {
                return;
            }
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
            m_selectionSet.OverrideSelection = hitInfo.InRow ? GetRowExplorerObject(hitInfo.RowHandle) : null;
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateSelectionSet(GetSelectedObjects());
        }

        private void OnFocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            UpdateSelectionSet(GetSelectedObjects());
        }
    }
}
