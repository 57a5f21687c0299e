// Stand-in for the grid suite's pop-up menu, on a WinForms context menu strip.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public class PopupMenu : Component
    {
        private readonly ContextMenuStrip m_menu = new ContextMenuStrip();

        public PopupMenu()
        {
            m_menu.Closed += delegate { CloseUp?.Invoke(this, EventArgs.Empty); };
        }

        public event EventHandler CloseUp;

        public ToolStripItemCollection Items
        {
            get { return m_menu.Items; }
        }

        public void ShowPopup(Point screenPoint)
        {
            m_menu.Show(screenPoint);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_menu.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
