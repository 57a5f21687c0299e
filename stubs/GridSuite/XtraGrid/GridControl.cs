// Stand-in for the grid suite's grid: a WinForms data grid that its main view fills from the data
// source and drives (rows, columns, focus, selection, sorting, in-place editors).
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        /// <summary>The handle of no row.</summary>
        public const int InvalidRowHandle = int.MinValue;

        private readonly BaseViewCollection m_viewCollection = new BaseViewCollection();
        private readonly GridControlNavigator m_embeddedNavigator = new GridControlNavigator();
        private object m_dataSource;
        private BaseView m_mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToResizeRows = false;
            ReadOnly = true;
            EditMode = DataGridViewEditMode.EditProgrammatically;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            MultiSelect = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            BackgroundColor = SystemColors.Window;
            RowHeadersWidth = 24;
        }

        /// <summary>The rows: a list, a list source such as a data table, or null.</summary>
        public new object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                if (m_mainView != null)
                {
                    m_mainView.OnDataSourceChanged();
                }
            }
        }

        public BaseView MainView
        {
            get { return m_mainView; }
            set
            {
                m_mainView = value;
                if (value == null)
                {
                    return;
                }
                if (!m_viewCollection.Contains(value))
                {
                    m_viewCollection.Add(value);
                }
                if (value.GridControl != this)
                {
                    value.GridControl = this;
                }
                else
                {
                    value.OnDataSourceChanged();
                }
            }
        }

        public BaseViewCollection ViewCollection
        {
            get { return m_viewCollection; }
        }

        public GridControlNavigator EmbeddedNavigator
        {
            get { return m_embeddedNavigator; }
        }

        /// <summary>Reads the data source again, after rows were added to it, removed or changed.</summary>
        public void RefreshDataSource()
        {
            if (m_mainView != null)
            {
                m_mainView.RefreshData();
            }
        }
    }
}
