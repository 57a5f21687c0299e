// Stand-in for the grid suite's grid view. It reads the rows of its grid's data source (a list, or
// a list source such as a data table) through their property descriptors, makes one column per
// public property when it has none, and fills the WinForms grid with them. A row handle is the
// row's place in the view, which a click on a column header sorts. Cells are edited in place with
// the editor of the column's repository item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridView : BaseView
    {
        private static readonly Image s_noImage = new Bitmap(1, 1);

        private readonly GridColumnCollection m_columns;
        private readonly GridOptionsBehavior m_optionsBehavior = new GridOptionsBehavior();
        private readonly GridOptionsCustomization m_optionsCustomization = new GridOptionsCustomization();
        private readonly GridOptionsDetail m_optionsDetail = new GridOptionsDetail();
        private readonly GridOptionsFilter m_optionsFilter = new GridOptionsFilter();
        private readonly GridOptionsMenu m_optionsMenu = new GridOptionsMenu();
        private readonly GridOptionsNavigation m_optionsNavigation = new GridOptionsNavigation();
        private readonly GridOptionsSelection m_optionsSelection = new GridOptionsSelection();
        private readonly GridOptionsView m_optionsView = new GridOptionsView();
        private readonly GridViewAppearances m_appearance = new GridViewAppearances();

        private object m_dataSource;
        private IList m_list = new object[0];
        private PropertyDescriptorCollection m_properties = new PropertyDescriptorCollection(null);
        private List<int> m_order = new List<int>();
        private GridColumn m_sortColumn;
        private ListSortDirection m_sortDirection;

        private int m_focusedRowHandle = GridControl.InvalidRowHandle;
        private GridColumn m_focusedColumn;
        private int m_quiet;
        private int m_updateCount;
        private int m_selectionCount;
        private bool m_selectionChanged;
        private int[] m_reportedSelection = new int[0];
        private Point m_lastClickedCell = new Point(-1, -1);

        private BaseEdit m_activeEditor;
        private int m_editorRowHandle;
        private GridColumn m_editorColumn;
        private bool m_closingEditor;

        public GridView()
        {
            m_columns = new GridColumnCollection(this);
            FocusRectStyle = DrawFocusRectStyle.CellFocus;
        }

        public GridView(GridControl gridControl) : this()
        {
            GridControl = gridControl;
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;

        public event FocusedColumnChangedEventHandler FocusedColumnChanged;

        public event SelectionChangedEventHandler SelectionChanged;

        public event RowCellCustomDrawEventHandler CustomDrawCell;

        public event CustomRowCellEditEventHandler CustomRowCellEdit;

        public event CancelEventHandler ShowingEditor;

        public event EventHandler ShownEditor;

        public event BaseContainerValidateEditorEventHandler ValidatingEditor;

        /// <summary>Raised while a cell's editor changes its value, before the value is stored.</summary>
        public event CellValueChangedEventHandler CellValueChanging;

        public event EventHandler StartSorting;

        public event EventHandler EndSorting;

        public GridColumnCollection Columns
        {
            get { return m_columns; }
        }

        public GridOptionsBehavior OptionsBehavior
        {
            get { return m_optionsBehavior; }
        }

        public GridOptionsCustomization OptionsCustomization
        {
            get { return m_optionsCustomization; }
        }

        public GridOptionsDetail OptionsDetail
        {
            get { return m_optionsDetail; }
        }

        public GridOptionsFilter OptionsFilter
        {
            get { return m_optionsFilter; }
        }

        public GridOptionsMenu OptionsMenu
        {
            get { return m_optionsMenu; }
        }

        public GridOptionsNavigation OptionsNavigation
        {
            get { return m_optionsNavigation; }
        }

        public GridOptionsSelection OptionsSelection
        {
            get { return m_optionsSelection; }
        }

        public GridOptionsView OptionsView
        {
            get { return m_optionsView; }
        }

        public GridViewAppearances Appearance
        {
            get { return m_appearance; }
        }

        public DrawFocusRectStyle FocusRectStyle { get; set; }

        /// <summary>The data source the rows come from, as the grid was given it.</summary>
        public object DataSource
        {
            get { return m_dataSource; }
        }

        public int RowCount
        {
            get { return m_order.Count; }
        }

        public int RowHeight
        {
            // Read-only here, taken from the WinForms row template, or 22 without a grid; in
            // DevExpress RowHeight can also be set, with -1 for automatic height.
            get { return GridControl != null ? GridControl.RowTemplate.Height : 22; }
        }

        public int FocusedRowHandle
        {
            get { return m_focusedRowHandle; }
            set
            {
                if (!IsValidRowHandle(value) || value == m_focusedRowHandle)
                {
                    return;
                }
                EndEditing();
                RunQuietly(delegate
                {
                    m_focusedRowHandle = value;
                    ShowFocusedRow();
                });
            }
        }

        public GridColumn FocusedColumn
        {
            get { return m_focusedColumn; }
            set
            {
                if (value == m_focusedColumn || value == null || !m_columns.Contains(value))
                {
                    return;
                }
                EndEditing();
                RunQuietly(delegate
                {
                    m_focusedColumn = value;
                    ShowFocusedRow();
                });
            }
        }

        public int SelectedRowsCount
        {
            get { return GetSelectedRows().Length; }
        }

        /// <summary>The in-place editor while a cell is being edited, else null.</summary>
        public BaseEdit ActiveEditor
        {
            get { return m_activeEditor; }
        }

        public object GetRow(int rowHandle)
        {
            return IsValidRowHandle(rowHandle) ? m_list[m_order[rowHandle]] : null;
        }

        /// <summary>The data row of a row of a data table source, else null.</summary>
        public DataRow GetDataRow(int rowHandle)
        {
            DataRowView view = GetRow(rowHandle) as DataRowView;
            return view != null ? view.Row : null;
        }

        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            return column == null ? null : GetRowCellValue(rowHandle, column.FieldName);
        }

        public object GetRowCellValue(int rowHandle, string fieldName)
        {
            object row = GetRow(rowHandle);
            PropertyDescriptor property = FindProperty(fieldName);
            if (row == null || property == null)
            {
                return null;
            }
            object value = property.GetValue(row);
            // A data table's DBNull comes back as null here, unlike DevExpress, which returns
            // DBNull.Value for such a cell, so code that tests for DBNull never sees it in this
            // stub.
            return value is DBNull ? null : value;
        }

        /// <summary>Stores a value in a row's field; false when the field can't take it.</summary>
        public bool SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            // The bool result belongs to this stub; DevExpress SetRowCellValue returns nothing and
            // raises CellValueChanged after storing, while here a refused value gives false and no
            // changed event follows.
            object row = GetRow(rowHandle);
            PropertyDescriptor property = column == null ? null : FindProperty(column.FieldName);
            if (row == null || property == null || property.IsReadOnly)
            {
                return false;
            }
            object converted;
            if (!TryConvert(value, property.PropertyType, row is DataRowView, out converted))
            {
                return false;
            }
            try
            {
                property.SetValue(row, converted);
            }
            catch (ArgumentException)
            {
                return false;
            }
            ShowCellValue(rowHandle, column);
            return true;
        }

        public int[] GetSelectedRows()
        {
            if (!m_optionsSelection.MultiSelect || GridControl == null || GridControl.ColumnCount == 0)
            {
                return IsValidRowHandle(m_focusedRowHandle) ? new[] { m_focusedRowHandle } : new int[0];
            }
            List<int> handles = new List<int>();
            foreach (DataGridViewRow row in GridControl.SelectedRows)
            {
                handles.Add(row.Index);
            }
            handles.Sort();
            return handles.ToArray();
        }

        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle) || GridControl == null || GridControl.ColumnCount == 0)
            {
                return;
            }
            RunQuietly(delegate { GridControl.Rows[rowHandle].Selected = true; });
        }

        public void ClearSelection()
        {
            if (GridControl != null)
            {
                RunQuietly(delegate { GridControl.ClearSelection(); });
            }
        }

        /// <summary>Holds back SelectionChanged until the matching EndSelection.</summary>
        public void BeginSelection()
        {
            m_selectionCount++;
        }

        public void EndSelection()
        {
            if (m_selectionCount > 0 && --m_selectionCount == 0 && m_selectionChanged)
            {
                m_selectionChanged = false;
                OnSelectionChanged();
            }
        }

        /// <summary>What lies under a point given in the grid's client coordinates.</summary>
        public GridHitInfo CalcHitInfo(Point point)
        {
            if (GridControl == null)
            {
                return new GridHitInfo(false, GridControl.InvalidRowHandle, null);
            }
            DataGridView.HitTestInfo hit = GridControl.HitTest(point.X, point.Y);
            GridColumn column = hit.ColumnIndex >= 0 ? GridControl.Columns[hit.ColumnIndex].Tag as GridColumn : null;
            bool inRow = hit.RowIndex >= 0 && (hit.Type == DataGridViewHitTestType.Cell || hit.Type == DataGridViewHitTestType.RowHeader);
            return new GridHitInfo(inRow, inRow ? hit.RowIndex : GridControl.InvalidRowHandle, column);
        }

        /// <summary>
        /// Makes one column per property of the rows, in place of the present ones; a property that
        /// holds a list is a detail of the row, not a column.
        /// </summary>
        public void PopulateColumns()
        {
            m_updateCount++;
            try
            {
                m_columns.Clear();
                foreach (PropertyDescriptor property in m_properties)
                {
                    bool detailList = typeof(IList).IsAssignableFrom(property.PropertyType) && property.PropertyType != typeof(byte[]);
                    if (property.IsBrowsable && !detailList)
                    {
                        m_columns.AddField(property.Name);
                    }
                }
            }
            finally
            {
                m_updateCount--;
            }
            LayoutChanged();
        }

        public override void RefreshData()
        {
            EndEditing();
            RunQuietly(delegate
            {
                ReadDataSource();
                if (RowCount == 0)
                {
                    m_focusedRowHandle = GridControl.InvalidRowHandle;
                }
                else if (!IsValidRowHandle(m_focusedRowHandle))
                {
                    m_focusedRowHandle = Math.Min(Math.Max(m_focusedRowHandle, 0), RowCount - 1);
                }
                FillGrid();
            });
        }

        public override void LayoutChanged()
        {
            if (GridControl == null || IsInitializing || m_updateCount > 0)
            {
                return;
            }
            HideEditor();
            RunQuietly(delegate
            {
                BuildColumns();
                FillGrid();
            });
        }

        /// <summary>Opens the in-place editor of the focused cell.</summary>
        public void ShowEditor()
        {
            if (m_activeEditor != null || GridControl == null || !m_optionsBehavior.Editable)
            {
                return;
            }
            int rowHandle = m_focusedRowHandle;
            GridColumn column = m_focusedColumn;
            // ReadOnly keeps the editor closed here just as AllowEdit false does; in DevExpress a
            // ReadOnly column still opens its editor, only without letting the value change.
            if (!IsValidRowHandle(rowHandle) || column == null || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly)
            {
                return;
            }
            PropertyDescriptor property = FindProperty(column.FieldName);
            DataGridViewColumn gridColumn = FindGridColumn(column);
            if (property == null || property.IsReadOnly || gridColumn == null)
            {
                return;
            }
            CancelEventArgs showing = new CancelEventArgs();
            ShowingEditor?.Invoke(this, showing);
            if (showing.Cancel)
            {
                return;
            }
            // CustomRowCellEdit runs only when an editor opens, so an item chosen there never
            // changes how the cell is drawn; in DevExpress the event also picks the editor used to
            // display cells.
            CustomRowCellEditEventArgs edit = new CustomRowCellEditEventArgs(rowHandle, column, column.ColumnEdit);
            CustomRowCellEdit?.Invoke(this, edit);
            RepositoryItem item = edit.RepositoryItem ?? DefaultRepositoryItem(property.PropertyType);
            BaseEdit editor = item == null ? null : item.CreateEditor();
            if (editor == null)
            {
                return;
            }
            editor.EditValue = GetRowCellValue(rowHandle, column);
            editor.Bounds = GridControl.GetCellDisplayRectangle(gridColumn.Index, rowHandle, false);
            m_activeEditor = editor;
            m_editorRowHandle = rowHandle;
            m_editorColumn = column;
            editor.EditValueChanged += Editor_EditValueChanged;
            editor.KeyDown += Editor_KeyDown;
            editor.Leave += Editor_Leave;
            GridControl.Controls.Add(editor);
            editor.Focus();
            ShownEditor?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Checks the editor's value with the ValidatingEditor handlers, stores it and closes the
        /// editor; false, with the editor left open, when the value is refused.
        /// </summary>
        public bool CloseEditor()
        {
            if (m_activeEditor == null || m_closingEditor)
            {
                return true;
            }
            m_closingEditor = true;
            try
            {
                BaseContainerValidateEditorEventArgs args = new BaseContainerValidateEditorEventArgs(m_activeEditor.EditValue);
                ValidatingEditor?.Invoke(this, args);
                if (!args.Valid)
                {
                    m_activeEditor.ErrorText = args.ErrorText;
                    return false;
                }
                if (!Equals(args.Value, GetRowCellValue(m_editorRowHandle, m_editorColumn))
                    && !SetRowCellValue(m_editorRowHandle, m_editorColumn, args.Value))
                {
                    m_activeEditor.ErrorText = "Invalid value";
                    return false;
                }
                HideEditor();
                return true;
            }
            finally
            {
                m_closingEditor = false;
            }
        }

        /// <summary>Closes the in-place editor without storing its value.</summary>
        public void HideEditor()
        {
            BaseEdit editor = m_activeEditor;
            if (editor == null)
            {
                return;
            }
            m_activeEditor = null;
            editor.EditValueChanged -= Editor_EditValueChanged;
            editor.KeyDown -= Editor_KeyDown;
            editor.Leave -= Editor_Leave;
            if (editor.Parent != null)
            {
                editor.Parent.Controls.Remove(editor);
            }
            if (GridControl != null && GridControl.IsHandleCreated)
            {
                GridControl.BeginInvoke(new MethodInvoker(editor.Dispose));
            }
            else
            {
                editor.Dispose();
            }
        }

        /// <summary>Stores the open editor's value and ends the edit of the focused row.</summary>
        public void UpdateCurrentRow()
        {
            CloseEditor();
            IEditableObject row = GetRow(m_focusedRowHandle) as IEditableObject;
            if (row != null)
            {
                row.EndEdit();
            }
        }

        protected internal override void OnDataSourceChanged()
        {
            if (GridControl == null)
            {
                return;
            }
            HideEditor();
            // A new data source drops the sort here; in DevExpress the columns keep their sort
            // order across a change of data source.
            m_sortColumn = null;
            RunQuietly(delegate
            {
                m_focusedRowHandle = GridControl.InvalidRowHandle;
                ReadDataSource();
                if (m_columns.Count == 0 && m_properties.Count > 0)
                {
                    m_updateCount++;
                    try
                    {
                        PopulateColumns();
                    }
                    finally
                    {
                        m_updateCount--;
                    }
                }
                if (RowCount > 0)
                {
                    m_focusedRowHandle = 0;
                }
                if (!IsInitializing && m_updateCount == 0)
                {
                    BuildColumns();
                }
                FillGrid();
            });
        }

        protected override void OnGridControlChanged(GridControl oldGridControl)
        {
            if (oldGridControl != null)
            {
                oldGridControl.CurrentCellChanged -= Grid_CurrentCellChanged;
                oldGridControl.SelectionChanged -= Grid_SelectionChanged;
                oldGridControl.CellPainting -= Grid_CellPainting;
                oldGridControl.ColumnHeaderMouseClick -= Grid_ColumnHeaderMouseClick;
                oldGridControl.CellClick -= Grid_CellClick;
                oldGridControl.CellDoubleClick -= Grid_CellDoubleClick;
                oldGridControl.KeyDown -= Grid_KeyDown;
                oldGridControl.Scroll -= Grid_Scroll;
            }
            GridControl grid = GridControl;
            if (grid != null)
            {
                grid.CurrentCellChanged += Grid_CurrentCellChanged;
                grid.SelectionChanged += Grid_SelectionChanged;
                grid.CellPainting += Grid_CellPainting;
                grid.ColumnHeaderMouseClick += Grid_ColumnHeaderMouseClick;
                grid.CellClick += Grid_CellClick;
                grid.CellDoubleClick += Grid_CellDoubleClick;
                grid.KeyDown += Grid_KeyDown;
                grid.Scroll += Grid_Scroll;
                ApplyOptions();
                OnDataSourceChanged();
            }
        }

        private bool IsValidRowHandle(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < m_order.Count;
        }

        private PropertyDescriptor FindProperty(string fieldName)
        {
            return string.IsNullOrEmpty(fieldName) ? null : m_properties.Find(fieldName, true);
        }

        private DataGridViewColumn FindGridColumn(GridColumn column)
        {
            if (GridControl == null)
            {
                return null;
            }
            foreach (DataGridViewColumn gridColumn in GridControl.Columns)
            {
                if (gridColumn.Tag == column)
                {
                    return gridColumn;
                }
            }
            return null;
        }

        /// <summary>
        /// Runs a change of the grid with its own events held back, then raises FocusedRowChanged,
        /// FocusedColumnChanged and SelectionChanged where the change moved them.
        /// </summary>
        private void RunQuietly(Action change)
        {
            int oldRowHandle = m_focusedRowHandle;
            GridColumn oldColumn = m_focusedColumn;
            int[] oldSelection = GetSelectedRows();
            m_quiet++;
            try
            {
                change();
            }
            finally
            {
                m_quiet--;
            }
            if (m_quiet > 0)
            {
                return;
            }
            if (oldRowHandle != m_focusedRowHandle)
            {
                FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(oldRowHandle, m_focusedRowHandle));
            }
            if (oldColumn != m_focusedColumn)
            {
                FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs(oldColumn, m_focusedColumn));
            }
            if (!oldSelection.SequenceEqual(GetSelectedRows()))
            {
                OnSelectionChanged();
            }
        }

        private void OnSelectionChanged()
        {
            if (m_selectionCount > 0)
            {
                m_selectionChanged = true;
                return;
            }
            int[] selection = GetSelectedRows();
            if (selection.SequenceEqual(m_reportedSelection))
            {
                return;
            }
            m_reportedSelection = selection;
            // Every report says Refresh with the focused row handle, however the selection moved;
            // DevExpress reports Add or Remove with the changed row when a single row is selected
            // or unselected.
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(CollectionChangeAction.Refresh, m_focusedRowHandle));
        }

        private void ReadDataSource()
        {
            m_dataSource = GridControl != null ? GridControl.DataSource : null;
            if (m_dataSource == null)
            {
                m_list = new object[0];
                m_properties = new PropertyDescriptorCollection(null);
            }
            else
            {
                object list = ListBindingHelper.GetList(m_dataSource);
                m_list = list as IList ?? (list is IEnumerable ? new ArrayList(((IEnumerable)list).Cast<object>().ToList()) : new object[] { list });
                m_properties = ListBindingHelper.GetListItemProperties(m_dataSource);
                if (m_properties.Count == 0 && m_list.Count > 0 && m_list[0] != null)
                {
                    m_properties = TypeDescriptor.GetProperties(m_list[0]);
                }
            }
            SortRows();
        }

        /// <summary>Orders the row handles by the sort column's values; equal values keep the source order.</summary>
        private void SortRows()
        {
            IEnumerable<int> order = Enumerable.Range(0, m_list.Count);
            PropertyDescriptor property = m_sortColumn != null ? FindProperty(m_sortColumn.FieldName) : null;
            if (property != null)
            {
                Func<int, object> key = delegate (int index)
                {
                    object value = m_list[index] == null ? null : property.GetValue(m_list[index]);
                    return value is DBNull ? null : value;
                };
                IComparer<object> comparer = Comparer<object>.Create(CompareValues);
                order = m_sortDirection == ListSortDirection.Ascending ? order.OrderBy(key, comparer) : order.OrderByDescending(key, comparer);
            }
            m_order = order.ToList();
        }

        private static int CompareValues(object x, object y)
        {
            if (x == null || y == null)
            {
                return x == null ? (y == null ? 0 : -1) : 1;
            }
            if (x is IComparable && x.GetType() == y.GetType())
            {
                return ((IComparable)x).CompareTo(y);
            }
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }

        /// <summary>
        /// ShowGroupPanel, ShowFilterPanelMode, ShowButtonMode, AllowFilter, AllowGroup, the menu
        /// switches and FocusRectStyle are never read by this stub, so setting them changes
        /// nothing; in DevExpress, for example, ShowGroupPanel true shows the group panel above the
        /// column headers.
        /// </summary>
        private void ApplyOptions()
        {
            GridControl grid = GridControl;
            if (grid == null)
            {
                return;
            }
            grid.MultiSelect = m_optionsSelection.MultiSelect;
            grid.StandardTab = !m_optionsNavigation.UseTabKey;
            grid.ColumnHeadersVisible = m_optionsView.ShowColumnHeaders;
            grid.RowHeadersVisible = m_optionsView.ShowIndicator;
            grid.AllowUserToOrderColumns = m_optionsCustomization.AllowColumnMoving;
            grid.AllowUserToResizeRows = m_optionsCustomization.AllowRowSizing;
            AppearanceObject focused = m_appearance.FocusedCell;
            if (focused.Options.UseBackColor)
            {
                grid.DefaultCellStyle.SelectionBackColor = focused.BackColor;
            }
            if (focused.Options.UseForeColor)
            {
                grid.DefaultCellStyle.SelectionForeColor = focused.ForeColor;
            }
            if (!m_optionsBehavior.Editable)
            {
                HideEditor();
            }
            foreach (DataGridViewColumn column in grid.Columns)
            {
                column.SortMode = m_optionsCustomization.AllowSort ? DataGridViewColumnSortMode.Programmatic : DataGridViewColumnSortMode.NotSortable;
            }
        }

        /// <summary>One grid column per shown column, in the order of their visible indexes.</summary>
        private void BuildColumns()
        {
            GridControl grid = GridControl;
            grid.Rows.Clear();
            grid.Columns.Clear();
            List<GridColumn> shown = m_columns.Where(c => c.Visible).ToList();
            foreach (GridColumn column in shown.OrderBy(c => c.VisibleIndex).ThenBy(c => shown.IndexOf(c)))
            {
                DataGridViewColumn gridColumn = CreateGridColumn(column);
                grid.Columns.Add(gridColumn);
            }
            if (m_focusedColumn != null && FindGridColumn(m_focusedColumn) == null)
            {
                m_focusedColumn = null;
            }
            ApplyOptions();
        }

        private DataGridViewColumn CreateGridColumn(GridColumn column)
        {
            PropertyDescriptor property = FindProperty(column.FieldName);
            Type type = property != null ? property.PropertyType : typeof(object);
            RepositoryItem item = column.ColumnEdit;
            DataGridViewColumn gridColumn;
            if (ShowsImage(item, type) || (item == null && property != null && type == typeof(object) && HoldsImages(property)))
            {
                DataGridViewImageColumn imageColumn = new DataGridViewImageColumn();
                imageColumn.DefaultCellStyle.NullValue = null;
                imageColumn.ImageLayout = DataGridViewImageCellLayout.Normal;
                gridColumn = imageColumn;
            }
            else if (item == null && type == typeof(bool))
            {
                gridColumn = new DataGridViewCheckBoxColumn();
            }
            else
            {
                gridColumn = new DataGridViewTextBoxColumn();
            }
            gridColumn.Tag = column;
            gridColumn.Name = column.FieldName;
            gridColumn.HeaderText = column.OptionsColumn.ShowCaption ? column.Caption : string.Empty;
            gridColumn.ReadOnly = true;
            gridColumn.MinimumWidth = 2;
            if (column.OptionsColumn.FixedWidth || !column.OptionsColumn.AllowSize)
            {
                gridColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                gridColumn.Resizable = DataGridViewTriState.False;
            }
            gridColumn.Width = Math.Max(column.Width, 2);
            gridColumn.FillWeight = Math.Max(column.Width, 1);
            if (column == m_sortColumn)
            {
                gridColumn.HeaderCell.SortGlyphDirection = m_sortDirection == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending;
            }
            return gridColumn;
        }

        private static bool ShowsImage(RepositoryItem item, Type type)
        {
            return item is RepositoryItemPictureEdit || item is RepositoryItemImageEdit || item is RepositoryItemImageComboBox
                || (item == null && typeof(Image).IsAssignableFrom(type));
        }

        /// <summary>Whether a field of no fixed type holds images, as a data table's icon column does.</summary>
        private bool HoldsImages(PropertyDescriptor property)
        {
            bool images = false;
            foreach (object row in m_list)
            {
                object value = row == null ? null : property.GetValue(row);
                if (value != null && !(value is DBNull))
                {
                    if (!(value is Image))
                    {
                        return false;
                    }
                    images = true;
                }
            }
            return images;
        }

        private static RepositoryItem DefaultRepositoryItem(Type type)
        {
            if (type == typeof(DateTime) || type == typeof(DateTime?))
            {
                return new RepositoryItemDateEdit();
            }
            if (type == typeof(bool) || typeof(Image).IsAssignableFrom(type))
            {
                return null;
            }
            return new RepositoryItemTextEdit();
        }

        /// <summary>Fills the grid rows in handle order and shows the focused row and column.</summary>
        private void FillGrid()
        {
            GridControl grid = GridControl;
            if (grid == null || IsInitializing || m_updateCount > 0)
            {
                return;
            }
            HashSet<int> selected = new HashSet<int>(GetSelectedRows());
            ApplyOptions();
            grid.Rows.Clear();
            if (grid.ColumnCount == 0)
            {
                return;
            }
            for (int rowHandle = 0; rowHandle < m_order.Count; rowHandle++)
            {
                object[] values = new object[grid.ColumnCount];
                foreach (DataGridViewColumn gridColumn in grid.Columns)
                {
                    values[gridColumn.Index] = DisplayValue(rowHandle, (GridColumn)gridColumn.Tag);
                }
                grid.Rows.Add(values);
            }
            ShowFocusedRow();
            if (m_optionsSelection.MultiSelect)
            {
                foreach (int rowHandle in selected)
                {
                    if (rowHandle < grid.RowCount)
                    {
                        grid.Rows[rowHandle].Selected = true;
                    }
                }
            }
        }

        private object DisplayValue(int rowHandle, GridColumn column)
        {
            object value = GetRowCellValue(rowHandle, column);
            DataGridViewColumn gridColumn = FindGridColumn(column);
            if (!(gridColumn is DataGridViewImageColumn))
            {
                return value;
            }
            RepositoryItemImageComboBox images = column.ColumnEdit as RepositoryItemImageComboBox;
            Image image = images != null ? images.GetImage(value) : value as Image;
            // An image cell without an image stays empty.
            return image ?? s_noImage;
        }

        private void ShowCellValue(int rowHandle, GridColumn column)
        {
            DataGridViewColumn gridColumn = FindGridColumn(column);
            if (gridColumn != null && rowHandle < GridControl.RowCount)
            {
                GridControl.Rows[rowHandle].Cells[gridColumn.Index].Value = DisplayValue(rowHandle, column);
            }
        }

        /// <summary>Moves the grid's current cell to the focused row and column.</summary>
        private void ShowFocusedRow()
        {
            GridControl grid = GridControl;
            if (grid == null || !IsValidRowHandle(m_focusedRowHandle) || m_focusedRowHandle >= grid.RowCount || grid.ColumnCount == 0)
            {
                return;
            }
            DataGridViewColumn gridColumn = m_focusedColumn != null ? FindGridColumn(m_focusedColumn) : null;
            if (gridColumn == null)
            {
                gridColumn = grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).OrderBy(c => c.DisplayIndex).FirstOrDefault();
            }
            if (gridColumn == null)
            {
                return;
            }
            m_quiet++;
            try
            {
                grid.CurrentCell = grid.Rows[m_focusedRowHandle].Cells[gridColumn.Index];
                m_focusedColumn = (GridColumn)gridColumn.Tag;
                if (grid.SelectedRows.Count == 0)
                {
                    // As a click would, focusing a row selects it.
                    grid.Rows[m_focusedRowHandle].Selected = true;
                }
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                m_quiet--;
            }
        }

        private static bool TryConvert(object value, Type type, bool toDataRow, out object converted)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            converted = value;
            if (value == null || (value is string && (string)value == string.Empty && target != typeof(string)))
            {
                converted = toDataRow ? DBNull.Value : null;
                return !target.IsValueType || toDataRow || target != type;
            }
            if (target.IsInstanceOfType(value) || target == typeof(object))
            {
                return true;
            }
            try
            {
                TypeConverter converter = TypeDescriptor.GetConverter(target);
                if (converter.CanConvertFrom(value.GetType()))
                {
                    converted = converter.ConvertFrom(value);
                    return true;
                }
                converted = Convert.ChangeType(value, target);
                return true;
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is NotSupportedException || e is ArgumentException || e is OverflowException)
            {
                return false;
            }
        }

        private void Grid_CurrentCellChanged(object sender, EventArgs e)
        {
            if (m_quiet > 0 || GridControl.CurrentCell == null)
            {
                return;
            }
            EndEditing();
            RunQuietly(delegate
            {
                m_focusedRowHandle = GridControl.CurrentCell.RowIndex;
                m_focusedColumn = GridControl.CurrentCell.OwningColumn.Tag as GridColumn;
            });
        }

        private void Grid_SelectionChanged(object sender, EventArgs e)
        {
            if (m_quiet == 0)
            {
                OnSelectionChanged();
            }
        }

        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (CustomDrawCell == null || e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            GridColumn column = GridControl.Columns[e.ColumnIndex].Tag as GridColumn;
            bool selected = (e.State & DataGridViewElementStates.Selected) != 0;
            // Background and border are drawn before the handler runs, and when Handled stays
            // false the cell's own content is painted, so changes the handler makes to Appearance
            // or DisplayText never show; in DevExpress the default drawing uses them.
            AppearanceObject appearance = new AppearanceObject();
            appearance.Font = e.CellStyle.Font;
            appearance.ForeColor = selected ? e.CellStyle.SelectionForeColor : e.CellStyle.ForeColor;
            appearance.BackColor = selected ? e.CellStyle.SelectionBackColor : e.CellStyle.BackColor;
            using (SolidBrush brush = new SolidBrush(appearance.BackColor))
            {
                e.Graphics.FillRectangle(brush, e.CellBounds);
            }
            e.Paint(e.ClipBounds, DataGridViewPaintParts.Border);
            string text = e.FormattedValue as string ?? string.Empty;
            RowCellCustomDrawEventArgs args = new RowCellCustomDrawEventArgs(e.Graphics, e.CellBounds, appearance, column, e.RowIndex, GetRowCellValue(e.RowIndex, column), text);
            CustomDrawCell(this, args);
            if (!args.Handled)
            {
                e.PaintContent(e.ClipBounds);
            }
            e.Handled = true;
        }

        private void Grid_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || e.ColumnIndex < 0 || !m_optionsCustomization.AllowSort)
            {
                return;
            }
            GridColumn column = GridControl.Columns[e.ColumnIndex].Tag as GridColumn;
            if (column == null)
            {
                return;
            }
            EndEditing();
            StartSorting?.Invoke(this, EventArgs.Empty);
            object focusedRow = GetRow(m_focusedRowHandle);
            List<object> selectedRows = GetSelectedRows().Select(GetRow).ToList();
            m_sortDirection = column == m_sortColumn && m_sortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            m_sortColumn = column;
            RunQuietly(delegate
            {
                SortRows();
                if (focusedRow != null)
                {
                    m_focusedRowHandle = m_order.FindIndex(index => m_list[index] == focusedRow);
                }
                foreach (DataGridViewColumn gridColumn in GridControl.Columns)
                {
                    gridColumn.HeaderCell.SortGlyphDirection = gridColumn.Tag == column
                        ? (m_sortDirection == ListSortDirection.Ascending ? SortOrder.Ascending : SortOrder.Descending)
                        : SortOrder.None;
                }
                FillGrid();
                if (m_optionsSelection.MultiSelect && GridControl.ColumnCount > 0)
                {
                    // The same rows stay selected at their new places.
                    GridControl.ClearSelection();
                    for (int rowHandle = 0; rowHandle < RowCount; rowHandle++)
                    {
                        GridControl.Rows[rowHandle].Selected = selectedRows.Contains(GetRow(rowHandle));
                    }
                }
            });
            EndSorting?.Invoke(this, EventArgs.Empty);
        }

        private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // A second click on the same cell opens its editor.
            Point cell = new Point(e.ColumnIndex, e.RowIndex);
            if (cell == m_lastClickedCell && e.RowIndex >= 0 && GridControl.CurrentCellAddress == cell)
            {
                ShowEditor();
            }
            m_lastClickedCell = cell;
        }

        private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
            {
                ShowEditor();
            }
        }

        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F2)
            {
                ShowEditor();
                e.Handled = true;
            }
        }

        private void Grid_Scroll(object sender, ScrollEventArgs e)
        {
            EndEditing();
        }

        private void Editor_EditValueChanged(object sender, EventArgs e)
        {
            if (m_activeEditor == sender)
            {
                CellValueChanging?.Invoke(this, new CellValueChangedEventArgs(m_editorRowHandle, m_editorColumn, m_activeEditor.EditValue));
            }
        }

        private void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (CloseEditor())
                {
                    GridControl.Focus();
                }
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.Escape)
            {
                HideEditor();
                GridControl.Focus();
                e.Handled = true;
            }
        }

        private void Editor_Leave(object sender, EventArgs e)
        {
            EndEditing();
        }

        /// <summary>Stores the editor's value, or drops it where it is refused, and closes the editor.</summary>
        private void EndEditing()
        {
            // A refused value is dropped and the editor closed, so the focus move, scroll or sort
            // goes ahead; by default DevExpress shows the error and keeps the editor open, holding
            // the focus in the cell.
            if (!CloseEditor())
            {
                HideEditor();
            }
        }
    }
}
