// Stand-in for the grid suite's split container, on a WinForms split container that fills it.
// Horizontal puts the panels side by side; SplitterPosition is the size of the first panel.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly SplitContainer m_split = new SplitContainer();
        private int m_splitterPosition = -1;
        private bool m_settingPosition;

        public SplitContainerControl()
        {
            m_split.Dock = DockStyle.Fill;
            m_split.Orientation = Orientation.Vertical;
            m_split.SplitterMoved += Split_SplitterMoved;
            m_split.Paint += delegate (object sender, PaintEventArgs e) { OnPaint(e); };
            m_split.SizeChanged += delegate { ApplySplitterPosition(); };
            Controls.Add(m_split);
        }

        public event EventHandler SplitterMoved;

        public bool Horizontal
        {
            get { return m_split.Orientation == Orientation.Vertical; }
            set { m_split.Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
        }

        public SplitterPanel Panel1
        {
            get { return m_split.Panel1; }
        }

        public SplitterPanel Panel2
        {
            get { return m_split.Panel2; }
        }

        public int SplitterPosition
        {
            get { return m_splitterPosition >= 0 ? m_splitterPosition : m_split.SplitterDistance; }
            set
            {
                m_splitterPosition = value;
                ApplySplitterPosition();
            }
        }

        public SplitFixedPanel FixedPanel
        {
            // Starts at None here, as the WinForms container does, unlike the grid suite, whose
            // default is Panel1.
            get { return (SplitFixedPanel)(int)m_split.FixedPanel; }
            set { m_split.FixedPanel = (FixedPanel)(int)value; }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            ApplySplitterPosition();
        }

        /// <summary>Sets the wanted position once the container is large enough to hold it.</summary>
        private void ApplySplitterPosition()
        {
            int length = Horizontal ? m_split.Width : m_split.Height;
            if (m_splitterPosition < 0 || m_splitterPosition >= length - m_split.SplitterWidth)
            {
                return;
            }
            m_settingPosition = true;
            try
            {
                m_split.SplitterDistance = Math.Max(m_splitterPosition, m_split.Panel1MinSize);
            }
            catch (InvalidOperationException)
            {
            }
            finally
            {
                m_settingPosition = false;
            }
        }

        private void Split_SplitterMoved(object sender, SplitterEventArgs e)
        {
            if (m_settingPosition)
            {
                return;
            }
            m_splitterPosition = m_split.SplitterDistance;
            SplitterMoved?.Invoke(this, EventArgs.Empty);
        }
    }
}
