// Stand-in for the grid suite's view base: the part of a grid that shows its data source; it hands
// on the grid's focus and mouse events as its own.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl m_gridControl;
        private int m_initCount;

        public event EventHandler GotFocus;

        public event MouseEventHandler MouseUp;

        /// <summary>Raised with the mouse arguments of the double click.</summary>
        public event EventHandler DoubleClick;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get { return m_gridControl; }
            set
            {
                if (m_gridControl == value)
                {
                    return;
                }
                GridControl old = m_gridControl;
                if (old != null)
                {
                    old.GotFocus -= Grid_GotFocus;
                    old.MouseUp -= Grid_MouseUp;
                    old.MouseDoubleClick -= Grid_MouseDoubleClick;
                }
                m_gridControl = value;
                if (value != null)
                {
                    value.GotFocus += Grid_GotFocus;
                    value.MouseUp += Grid_MouseUp;
                    value.MouseDoubleClick += Grid_MouseDoubleClick;
                }
                OnGridControlChanged(old);
                if (value != null && value.MainView != this)
                {
                    value.MainView = this;
                }
            }
        }

        protected bool IsInitializing
        {
            get { return m_initCount > 0; }
        }

        public void BeginInit()
        {
            m_initCount++;
        }

        public void EndInit()
        {
            if (m_initCount > 0 && --m_initCount == 0)
            {
                LayoutChanged();
            }
        }

        /// <summary>Builds the grid's columns and rows again.</summary>
        public abstract void LayoutChanged();

        /// <summary>Reads the rows of the data source again.</summary>
        public abstract void RefreshData();

        protected internal abstract void OnDataSourceChanged();

        protected abstract void OnGridControlChanged(GridControl oldGridControl);

        private void Grid_GotFocus(object sender, EventArgs e)
        {
            GotFocus?.Invoke(this, e);
        }

        private void Grid_MouseUp(object sender, MouseEventArgs e)
        {
            MouseUp?.Invoke(this, e);
        }

        private void Grid_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DoubleClick?.Invoke(this, e);
        }
    }
}
