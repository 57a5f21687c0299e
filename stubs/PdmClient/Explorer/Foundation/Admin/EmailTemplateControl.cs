// Stand-in for the PDM desktop client's foundation settings controls: the editor of an e-mail subject and body.
using System;
using System.Windows.Forms;

namespace Connectivity.Explorer.Foundation.Admin
{
    public class EmailTemplateControl : UserControl
    {
        private readonly TextBox m_subject = new TextBox();
        private readonly TextBox m_body = new TextBox();

        public EmailTemplateControl()
        {
            m_subject.Dock = DockStyle.Top;
            m_body.Dock = DockStyle.Fill;
            m_body.Multiline = true;
            m_subject.TextChanged += OnTextChanged;
            m_body.TextChanged += OnTextChanged;
            Controls.Add(m_body);
            Controls.Add(m_subject);
        }

        /// <summary>Raised when the user changes the subject or the body.</summary>
        public event EventHandler OnEmailDataChanged;

        public string Subject
        {
            get { return m_subject.Text; }
            set { m_subject.Text = value ?? string.Empty; }
        }

        public string Body
        {
            get { return m_body.Text; }
            set { m_body.Text = value ?? string.Empty; }
        }

        private void OnTextChanged(object sender, EventArgs e)
        {
            EventHandler handler = OnEmailDataChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
