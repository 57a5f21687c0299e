// Stand-in for the PDM desktop client's main window: a view control on top and a preview control below.
using System.Windows.Forms;

namespace Connectivity.Explorer.Framework
{
    public class ExplorerForm : Form
    {
        private readonly SplitContainer m_split;
        private IExplorerControl m_viewControl;
        private IExplorerControl m_previewControl;

        public ExplorerForm()
        {
            m_split = new SplitContainer();
            m_split.Dock = DockStyle.Fill;
            m_split.Orientation = Orientation.Horizontal;
            Controls.Add(m_split);
            Width = 900;
            Height = 700;
        }

        public IExplorerControl ViewControl
        {
            get { return m_viewControl; }
            set { m_viewControl = value; Place(m_split.Panel1, value); }
        }

        public IExplorerControl PreviewControl
        {
            get { return m_previewControl; }
            set { m_previewControl = value; Place(m_split.Panel2, value); }
        }

        public NavigationControl NavigationControl { get; set; }

        private static void Place(Panel panel, IExplorerControl control)
        {
            panel.Controls.Clear();
            if (control != null)
            {
                control.Control.Dock = DockStyle.Fill;
                panel.Controls.Add(control.Control);
            }
        }
    }
}
