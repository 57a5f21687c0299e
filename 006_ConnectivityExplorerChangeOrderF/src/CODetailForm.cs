using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The change order dialog: the tabs of a change order with Print, Save and Close. The command that
    /// opens it decides the mode and what Save does (OnSaveClick); the dialog closes with OK when
    /// that handler returns true.
    /// </summary>
    public class CODetailForm : ExplorerDialog
    {
        public delegate bool SaveClick();
        public delegate void CancelActivity();
        public delegate void CloseHandler();

        /// <summary>
        /// What the host sees as the active control while the dialog is active, so that commands
        /// find the dialog and the selection of its visible tab.
        /// </summary>
        public class CODetailFormControlObject : ActiveControlObject
        {
            private readonly CODetailForm m_form;

            public CODetailFormControlObject(CODetailForm form)
            {
                m_form = form;
            }

            public Control Control
            {
                get { return m_form; }
            }

            public ExplorerSelectionSet SelectionSet
            {
                get { return m_form.TabControl.SelectionSet; }
            }

            public ICustomizer Customizer
            {
                get { return m_form.TabControl.Customizer; }
            }

            public CommandProviderSet CommandProviders
            {
                get { return m_form.TabControl.CommandProviders; }
            }
        }

        public event SaveClick OnSaveClick;
        public event CancelActivity OnCancelledActivity;

        private readonly COPreviewTabControl m_tabControl;
        private readonly Button m_saveButton;
        private readonly Button m_closeButton;
        private readonly Button m_printButton;
        private readonly CODetailFormControlObject m_controlObject;
        private readonly List<CloseHandler> m_closeHandlers = new List<CloseHandler>();
        private ChangeOrder m_changeOrder;
        private ComponentMode m_mode = ComponentMode.PREVIEW_MODE;

        public CODetailForm()
        {
            m_controlObject = new CODetailFormControlObject(this);

            m_tabControl = new COPreviewTabControl();
            m_tabControl.Dock = DockStyle.Fill;

            m_saveButton = new Button { Text = "Save", Anchor = AnchorStyles.Right };
            m_saveButton.Click += SaveButton_Click;
            m_closeButton = new Button { Text = "Close", Anchor = AnchorStyles.Right, DialogResult = DialogResult.Cancel };
            m_printButton = new Button { Text = "Print...", Anchor = AnchorStyles.Right };
            m_printButton.Click += PrintButton_Click;
            FlowLayoutPanel buttonRow = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttonRow.Controls.Add(m_closeButton);
            buttonRow.Controls.Add(m_saveButton);
            buttonRow.Controls.Add(m_printButton);

            Controls.Add(m_tabControl);
            Controls.Add(buttonRow);
            CancelButton = m_closeButton;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Width = 820;
            Height = 640;

            Activated += CODetailForm_Activated;
            Deactivate += CODetailForm_Deactivate;
            FormClosed += CODetailForm_FormClosed;
        }

        public IExplorerDataModel ExplorerDataModel
        {
            get { return m_tabControl.ExplorerDataModel; }
            set { m_tabControl.ExplorerDataModel = value; }
        }

        public ChangeOrder ChangeOrder
        {
            get { return m_changeOrder; }
            set
            {
                m_changeOrder = value;
                m_tabControl.ChangeOrder = value;
                UpdateCaption();
            }
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                m_tabControl.Mode = value;
                // Only the modes that change the change order can save.
                m_saveButton.Visible = value == ComponentMode.EDIT_MODE || value == ComponentMode.NEW_MODE ||
                                       value == ComponentMode.MARKUP_MODE || value == ComponentMode.ADD_COMMENT_MODE ||
                                       value == ComponentMode.RESPOND_MODE;
            }
        }

        public COPreviewTabControl TabControl
        {
            get { return m_tabControl; }
        }

        /// <summary>True while a workflow activity waits for the change order to be saved.</summary>
        public bool ActivityInProcess { get; set; }

        /// <summary>Set by the save handler when the user went back from a pending activity.</summary>
        public bool ActivityCancelled { get; set; }

        public void Populate()
        {
            m_tabControl.Populate();
            UpdateCaption();
        }

        /// <summary>
        /// Saves the tabs' own changes (routing, files), then runs the command's save handler.
        /// Returns what the handler returned, or true when there is none.
        /// </summary>
        public bool SaveForm()
        {
            m_tabControl.Save();
            bool saved = OnSaveClick == null || OnSaveClick();
            if (ActivityCancelled && OnCancelledActivity != null)
            {
                OnCancelledActivity();
                return false;
            }
            UpdateCaption();
            return saved;
        }

        public void SubscribeToClose(CloseHandler handler)
        {
            m_closeHandlers.Add(handler);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            if (SaveForm() && !IsDisposed && Visible)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Prints the change order of the dialog; the print command finds the dialog as "COForm",
        /// so that unsaved changes are saved or dropped first.
        /// </summary>
        private void PrintButton_Click(object sender, EventArgs e)
        {
            ExplorerCommandContext context = new ExplorerCommandContext(false);
            context.CurrentSelectionSet = new ExplorerSelectionSet(new object[] { new ChangeOrderExplorerObject(m_changeOrder) });
            context.DynamicContext["COForm"] = this;
            ExplorerApp.Application.RunCommand(new PrintCOCommand(), context);
        }

        private void UpdateCaption()
        {
            if (m_changeOrder == null)
            {
                return;
            }
            Text = m_changeOrder.StateName == null ? m_changeOrder.Number : m_changeOrder.Number + " - " + m_changeOrder.StateDisplayName;
        }

        private void CODetailForm_Activated(object sender, EventArgs e)
        {
            ExplorerApp.Application.ActiveControlManager.AddControl(m_controlObject);
        }

        private void CODetailForm_Deactivate(object sender, EventArgs e)
        {
            ExplorerApp.Application.ActiveControlManager.RemoveControl(m_controlObject);
        }

        private void CODetailForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            ExplorerApp.Application.ActiveControlManager.RemoveControl(m_controlObject);
            foreach (CloseHandler handler in m_closeHandlers)
            {
                handler();
            }
        }
    }
}
