// Stand-in for the PDM desktop client's message bar shown at the top of a control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class PopupMessageBar : UserControl
    {
        private readonly PictureBox m_picture = new PictureBox();
        private readonly Label m_label = new Label();
        private readonly Button m_closeButton = new Button();
        private readonly ToolTip m_toolTip = new ToolTip();
        private string m_toolTipText;

        public PopupMessageBar()
        {
            Height = 24;
            Dock = DockStyle.Top;
            BackColor = SystemColors.Info;
            m_picture.Dock = DockStyle.Left;
            m_picture.Width = 20;
            m_picture.SizeMode = PictureBoxSizeMode.CenterImage;
            m_label.Dock = DockStyle.Fill;
            m_label.TextAlign = ContentAlignment.MiddleLeft;
            m_closeButton.Dock = DockStyle.Right;
            m_closeButton.Width = 24;
            m_closeButton.Text = "x";
            m_closeButton.Visible = false;
            m_closeButton.Click += delegate { Hide(); };
            m_label.Click += delegate { OnClick(EventArgs.Empty); };
            m_picture.Click += delegate { OnClick(EventArgs.Empty); };
            Controls.Add(m_label);
            Controls.Add(m_picture);
            Controls.Add(m_closeButton);
        }

        /// <summary>A bar docked at the top of the given control.</summary>
        public PopupMessageBar(Control parent) : this()
        {
            parent.Controls.Add(this);
            BringToFront();
        }

        public Image Image
        {
            get { return m_picture.Image; }
            set { m_picture.Image = value; }
        }

        public string Message
        {
            get { return m_label.Text; }
            set { m_label.Text = value; }
        }

        public string ToolTip
        {
            get { return m_toolTipText; }
            set { m_toolTipText = value; m_toolTip.SetToolTip(m_label, value); }
        }

        public bool AllowCloseButton
        {
            get { return m_closeButton.Visible; }
            set { m_closeButton.Visible = value; }
        }

        /// <summary>Whether the parent grows and shrinks with the bar.</summary>
        public bool ResizeParent { get; set; }
    }
}
