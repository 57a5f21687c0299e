/*
 * Shows two buttons, each opening one modal settings dialog owned by the containing form. The
 * control holds no settings of its own and ignores the dialogs' results. A new dialog is created
 * on each click and disposed when it closes.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    /// <summary>
    /// The options of the change-order settings tab: buttons that open the restrict-lifecycle
    /// dialog and the e-mail customization dialog. Each dialog saves its own settings.
    /// </summary>
    public class ChangeOrderOptionsControl : UserControl
    {
        private Button m_restrictLifecycleButton;
        private Button m_emailButton;

        public ChangeOrderOptionsControl()
        {
            GroupBox optionsGroup = new GroupBox { Text = "Options", Dock = DockStyle.Fill };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            m_restrictLifecycleButton = new Button { Text = "Restrict Lifecycle...", AutoSize = true };
            m_restrictLifecycleButton.Click += RestrictLifecycleButton_Click;
            m_emailButton = new Button { Text = "E-mail...", AutoSize = true };
            m_emailButton.Click += EmailButton_Click;
            buttons.Controls.Add(m_restrictLifecycleButton);
            buttons.Controls.Add(m_emailButton);
            optionsGroup.Controls.Add(buttons);
            Controls.Add(optionsGroup);
            Height = 90;
        }

        private void RestrictLifecycleButton_Click(object sender, EventArgs e)
        {
            // Disposed by using once ShowDialog returns, since a form shown modally is not
            // disposed when it closes.
            using (ChangeOrderConfigureRestrictLifecycleDialog dlg = new ChangeOrderConfigureRestrictLifecycleDialog())
            {
                // FindForm makes the form this control sits on the owner, so the dialog stays in
                // front of it.
                dlg.ShowDialog(FindForm());
            }
        }

        private void EmailButton_Click(object sender, EventArgs e)
        {
            using (ChangeOrderEmailCustomizationDialog dlg = new ChangeOrderEmailCustomizationDialog())
            {
                dlg.ShowDialog(FindForm());
            }
        }
    }
}
