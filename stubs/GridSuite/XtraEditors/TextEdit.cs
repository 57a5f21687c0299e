// Stand-in for the grid suite's text editor, on a WinForms text box.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class TextEdit : BaseEdit
    {
        private readonly RepositoryItemTextEdit m_properties = new RepositoryItemTextEdit();
        private string m_oldText = string.Empty;
        private bool m_reverting;

        public TextEdit() : base(new TextBox())
        {
            EditControl.TextChanged += TextBox_TextChanged;
        }

        public new RepositoryItemTextEdit Properties
        {
            get { return m_properties; }
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            if (m_reverting)
            {
                return;
            }
            string text = EditControl.Text;
            if (!OnEditValueChanging(m_oldText, text))
            {
                m_reverting = true;
                EditControl.Text = m_oldText;
                m_reverting = false;
                return;
            }
            m_oldText = text;
            OnEditValueChanged();
        }
    }
}
