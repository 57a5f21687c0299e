// Stand-in for the grid suite's editor base: a user control around one WinForms input control,
// with an edit value, its change events and an error text.
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class BaseEdit : UserControl
    {
        private readonly Control m_editControl;
        private string m_errorText = string.Empty;

        protected BaseEdit(Control editControl)
        {
            m_editControl = editControl;
            m_editControl.Dock = DockStyle.Fill;
            Controls.Add(m_editControl);
            Size = new System.Drawing.Size(100, m_editControl.PreferredSize.Height);
        }

        public event EventHandler EditValueChanged;

        public event ChangingEventHandler EditValueChanging;

        /// <summary>The WinForms control that takes the input.</summary>
        protected Control EditControl
        {
            get { return m_editControl; }
        }

        public virtual object EditValue
        {
            // Always a string here, the inner control's text; the grid suite's editors give back
            // the value object that was assigned.
            get { return m_editControl.Text; }
            set { m_editControl.Text = value == null ? string.Empty : value.ToString(); }
        }

        public virtual RepositoryItem Properties
        {
            // Null in this stub, unlike the grid suite, where each editor's Properties gives its
            // repository item.
            get { return null; }
        }

        /// <summary>Empty while the value is valid.</summary>
        public string ErrorText
        {
            get { return m_errorText; }
            // The text is only stored here; the grid suite also shows an error icon beside the
            // editor.
            set { m_errorText = value ?? string.Empty; }
        }

        public override string Text
        {
            get { return m_editControl.Text; }
            set { m_editControl.Text = value; }
        }

        /// <summary>Asks the EditValueChanging handlers; false when one cancels the change.</summary>
        protected bool OnEditValueChanging(object oldValue, object newValue)
        {
            ChangingEventHandler handler = EditValueChanging;
            if (handler == null)
            {
                return true;
            }
            ChangingEventArgs args = new ChangingEventArgs(oldValue, newValue);
            handler(this, args);
            return !args.Cancel;
        }

        protected void OnEditValueChanged()
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            m_editControl.ForeColor = ForeColor;
            base.OnForeColorChanged(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            m_editControl.BackColor = BackColor;
            base.OnBackColorChanged(e);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            m_editControl.Focus();
        }
    }
}
