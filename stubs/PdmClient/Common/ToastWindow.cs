// Stand-in for the PDM desktop client's common controls: a notice at the screen corner that closes after a while or on a click.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Connectivity.Common
{
    public class ToastWindow : Form
    {
        private static bool s_enableToastNotifications = true;
        private readonly Timer m_closeTimer = new Timer();

        public ToastWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Size = new Size(300, 80);
            m_closeTimer.Interval = 7000;
            m_closeTimer.Tick += delegate { Close(); };
            Click += delegate
            {
                EventHandler<ToastEventArgs> handler = ToastClicked;
                if (handler != null)
                {
                    handler(this, new ToastEventArgs(Tag));
                }
                Close();
            };
        }

        /// <summary>Whether the user wants notices.</summary>
        public static bool GetEnableToastNotifications()
        {
            return s_enableToastNotifications;
        }

        public event EventHandler<ToastEventArgs> ToastClicked;

        public BlendFill Blend { get; set; }

        public Image Image { get; set; }

        public ContentAlignment ImageAlign { get; set; }

        public StringAlignment HorizontalTextAlignment { get; set; }

        public StringAlignment VerticalTextAlignment { get; set; }

        /// <summary>Shows the notice at the bottom right of the screen without taking the focus.</summary>
        public void ShowNoActivate()
        {
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            Show();
            m_closeTimer.Start();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (Blend != null)
            {
                using (Brush brush = Blend.CreateBrush(ClientRectangle))
                {
                    e.Graphics.FillRectangle(brush, ClientRectangle);
                }
            }
            int textLeft = 8;
            if (Image != null)
            {
                e.Graphics.DrawImage(Image, 8, (Height - Image.Height) / 2);
                textLeft += Image.Width + 8;
            }
            using (StringFormat format = new StringFormat { Alignment = HorizontalTextAlignment, LineAlignment = VerticalTextAlignment })
            using (Brush textBrush = new SolidBrush(ForeColor))
            {
                e.Graphics.DrawString(Text, Font, textBrush, new RectangleF(textLeft, 0, Width - textLeft - 8, Height), format);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            m_closeTimer.Dispose();
            base.OnFormClosed(e);
        }
    }
}
