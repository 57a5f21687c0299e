/*
 * Lets a user write, reply to, edit or view a change-order comment, and optionally prepare an
 * e-mail notification for it on a second tab. A caller builds the dialog, sets Message,
 * FileVerList and Mode, may call SetChangeOrderInformation, and after DialogResult.OK reads the
 * edited Message and MessageEmail. The Mode setter focuses and populates the comment control, and
 * it sets the dialog title and whether files can be attached. The OK path writes the title, text
 * and attachments into the Message only when the e-mail tab is valid and the title has non-blank
 * text. Validation events from the e-mail tab keep the OK button's enabled state in step.
 */
namespace Connectivity.Explorer.ChangeOrderFW;

using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using System.Text.RegularExpressions;
using Message = Connectivity.Services.ChangeOrder.Message;

public class CommentActionDialog : ExplorerDialog
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    private Button m_HelpButton;
    private Button m_OkButton;
    private Button m_addCommentToEmailBtn;
    private Panel m_buttonsPanel;
    private Panel m_btnPanel;
    private TabControl m_tabControl;
    private TabPage m_commentTabPage;
    private TabPage m_emailTabPage;
    private Button m_CancelButton;
    private EmailTabControl m_emailTabControl;

    private CommentActionControl m_commentActionControl;


    public CommentActionDialog()
    {
        InitializeComponent();
        this.Shown += this.CommentActionDialog_Shown;
        // The comment control can ask to submit from its title box, and that runs the same checks
        // as pressing OK.
        m_commentActionControl.OnTitleTextInvoke += this.m_commentActionControl_OnTitleTextInvoke;
        // The e-mail tab reports each validation change, so OK is disabled while its data is
        // invalid.
        m_emailTabControl.OnTabDataChanged += this.m_emailTabControl_OnTabDataChanged;
        // The message bar starts hidden; Load decides whether to show it, based on e-mail support.
        this.InitializePopupMessageBar();
    }

    private void CommentActionDialog_Shown(object sender, EventArgs e)
    {
        PerformanceLoggingUtil.LogPerformanceMessage("CommentActionDialog_Shown");
    }

    /// <summary>
    /// A caller-supplied dialog text survives a later Mode set, because that setter only replaces
    /// the text when it is empty or still the default form name.
    /// </summary>
    public CommentActionDialog(string dialogText, string commentTitle, string commentText)
        : this()
    {
        this.Text = dialogText;
        this.m_commentActionControl.Title.Text = commentTitle;
        this.m_commentActionControl.Comment.Text = commentText;
    }

    public CommentActionDialog(Message parentMsg)
        : this()
    {
        m_commentActionControl.ParentMessage = parentMsg;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommentActionDialog));
            this.m_HelpButton = new System.Windows.Forms.Button();
            this.m_OkButton = new System.Windows.Forms.Button();
            this.m_CancelButton = new System.Windows.Forms.Button();
            this.m_addCommentToEmailBtn = new System.Windows.Forms.Button();
            this.m_buttonsPanel = new System.Windows.Forms.Panel();
            this.m_btnPanel = new System.Windows.Forms.Panel();
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_commentTabPage = new System.Windows.Forms.TabPage();
            this.m_commentActionControl = new CommentActionControl();
            this.m_emailTabPage = new System.Windows.Forms.TabPage();
            this.m_emailTabControl = new EmailTabControl();
            this.m_buttonsPanel.SuspendLayout();
            this.m_btnPanel.SuspendLayout();
            this.m_tabControl.SuspendLayout();
            this.m_commentTabPage.SuspendLayout();
            this.m_emailTabPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_HelpButton
            // 
            resources.ApplyResources(this.m_HelpButton, "m_HelpButton");
            this.m_HelpButton.Name = "m_HelpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_HelpButton, ((bool)(resources.GetObject("m_HelpButton.ShowHelp"))));
            this.m_HelpButton.Click += new System.EventHandler(this.m_HelpButton_Click);
            // 
            // m_OkButton
            // 
            resources.ApplyResources(this.m_OkButton, "m_OkButton");
            this.m_OkButton.Name = "m_OkButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_OkButton, ((bool)(resources.GetObject("m_OkButton.ShowHelp"))));
            this.m_OkButton.Click += new System.EventHandler(this.m_OkButton_Click);
            // 
            // m_CancelButton
            // 
            resources.ApplyResources(this.m_CancelButton, "m_CancelButton");
            this.m_CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelButton.Name = "m_CancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_CancelButton, ((bool)(resources.GetObject("m_CancelButton.ShowHelp"))));
            this.m_CancelButton.Click += new System.EventHandler(this.m_CancelButton_Click);
            // 
            // m_addCommentToEmailBtn
            // 
            resources.ApplyResources(this.m_addCommentToEmailBtn, "m_addCommentToEmailBtn");
            this.m_addCommentToEmailBtn.Name = "m_addCommentToEmailBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_addCommentToEmailBtn, ((bool)(resources.GetObject("m_addCommentToEmailBtn.ShowHelp"))));
            this.m_addCommentToEmailBtn.UseVisualStyleBackColor = true;
            this.m_addCommentToEmailBtn.Click += new System.EventHandler(this.m_addCommentToEmailBtn_Click);
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.m_buttonsPanel.Controls.Add(this.m_CancelButton);
            this.m_buttonsPanel.Controls.Add(this.m_HelpButton);
            this.m_buttonsPanel.Controls.Add(this.m_OkButton);
            resources.ApplyResources(this.m_buttonsPanel, "m_buttonsPanel");
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_buttonsPanel, ((bool)(resources.GetObject("m_buttonsPanel.ShowHelp"))));
            // 
            // m_btnPanel
            // 
            this.m_btnPanel.Controls.Add(this.m_addCommentToEmailBtn);
            resources.ApplyResources(this.m_btnPanel, "m_btnPanel");
            this.m_btnPanel.Name = "m_btnPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_btnPanel, ((bool)(resources.GetObject("m_btnPanel.ShowHelp"))));
            // 
            // m_tabControl
            // 
            this.m_tabControl.Controls.Add(this.m_commentTabPage);
            this.m_tabControl.Controls.Add(this.m_emailTabPage);
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_helpProviderDialog.SetShowHelp(this.m_tabControl, ((bool)(resources.GetObject("m_tabControl.ShowHelp"))));
            // 
            // m_commentTabPage
            // 
            this.m_commentTabPage.Controls.Add(this.m_commentActionControl);
            resources.ApplyResources(this.m_commentTabPage, "m_commentTabPage");
            this.m_commentTabPage.Name = "m_commentTabPage";
            this.m_helpProviderDialog.SetShowHelp(this.m_commentTabPage, ((bool)(resources.GetObject("m_commentTabPage.ShowHelp"))));
            this.m_commentTabPage.UseVisualStyleBackColor = true;
            // 
            // m_commentActionControl
            // 
            resources.ApplyResources(this.m_commentActionControl, "m_commentActionControl");
            this.m_commentActionControl.Message = null;
            this.m_commentActionControl.Mode = CommentActionControl.OpenMode.UNDEFINED_MODE;
            this.m_commentActionControl.Name = "m_commentActionControl";
            this.m_commentActionControl.ParentMessage = null;
            // 
            // m_emailTabPage
            // 
            this.m_emailTabPage.Controls.Add(this.m_emailTabControl);
            resources.ApplyResources(this.m_emailTabPage, "m_emailTabPage");
            this.m_emailTabPage.Name = "m_emailTabPage";
            this.m_helpProviderDialog.SetShowHelp(this.m_emailTabPage, ((bool)(resources.GetObject("m_emailTabPage.ShowHelp"))));
            this.m_emailTabPage.UseVisualStyleBackColor = true;
            // 
            // m_emailTabControl
            // 
            resources.ApplyResources(this.m_emailTabControl, "m_emailTabControl");
            this.m_emailTabControl.Name = "m_emailTabControl";
            // 
            // CommentActionDialog
            // 
            this.AcceptButton = this.m_OkButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_CancelButton;
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_btnPanel);
            this.Controls.Add(this.m_buttonsPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.HelpKeyword = @"ID_pscoaddcommentref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "CommentActionDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Load += new System.EventHandler(this.CommentActionDialog_Load);
            this.m_buttonsPanel.ResumeLayout(false);
            this.m_btnPanel.ResumeLayout(false);
            this.m_tabControl.ResumeLayout(false);
            this.m_commentTabPage.ResumeLayout(false);
            this.m_emailTabPage.ResumeLayout(false);
            this.ResumeLayout(false);
    }
    #endregion
    private void m_commentActionControl_Load(object sender, EventArgs e)
    {

    }

    public Message Message
    {
        get { return m_commentActionControl.Message; }
        set { m_commentActionControl.Message = value; }
    }

    public MessageEmail MessageEmail
    {
        get { return m_emailTabControl.MessageEmail; }
    }

    /// <summary>
    /// Attaching files is turned off only when the owner is the main Explorer form and the mode is
    /// not ADD_ANYTIME_MODE. For example, REPLY_MODE from the Explorer form disables it, and any
    /// other owner enables it.
    /// </summary>
    public CommentActionControl.OpenMode Mode
    {
        set
        {
            m_commentActionControl.Mode = value;
            if ((this.Owner == ExplorerApp.Application.ExplorerForm) && (value != CommentActionControl.OpenMode.ADD_ANYTIME_MODE))
            {
                m_commentActionControl.EnableAttachFile = false;
            }
            else
            {
                m_commentActionControl.EnableAttachFile = true;
            }

            // The case-insensitive check leaves a custom caption alone. ADD_ANYTIME_MODE and
            // UNDEFINED_MODE keep the caption they already have.
            if (String.Equals(this.Text.ToLower(), "commentactiondialog") || String.Equals(this.Text, String.Empty))
            {
                if (value == CommentActionControl.OpenMode.ADD_MODE)
                {
                    this.Text = Resource.IDS_ADDCOMMENTSDIALOG_ADD;
                    // ADD_MODE turns attachments off no matter who the owner is, overriding the
                    // rule above.
                    m_commentActionControl.EnableAttachFile = false;
                }
                else if (value == CommentActionControl.OpenMode.REPLY_MODE || value == CommentActionControl.OpenMode.REPLY_ANYTIME_MODE)
                {
                    this.Text = Resource.IDS_ADDCOMMENTSDIALOG_REPLY;
                }
                else if (value == CommentActionControl.OpenMode.EDIT_MODE)
                {
                    this.Text = Resource.IDS_ADDCOMMENTSDIALOG_EDIT;
                }
                else if (value == CommentActionControl.OpenMode.READONLY_MODE)
                {
                    // Read-only mode shares the edit caption.
                    this.Text = Resource.IDS_ADDCOMMENTSDIALOG_EDIT;
                }
            }

            m_commentActionControl.Focus();
            m_commentActionControl.Populate();
        }
    }

    public List<FileVersion> FileVerList
    {
        get { return m_commentActionControl.FileVerList; }
        set { m_commentActionControl.FileVerList = value; }
    }

    /// <summary>
    /// Writes into the same Title box that holds the comment title, so it replaces any title set
    /// before.
    /// </summary>
    public String AttachFileTitle
    {
        set { m_commentActionControl.Title.Text = value; }
    }

    /// <summary>
    /// The state passed to the e-mail tab is chosen in this order: an explicit nextStateName, then
    /// a default for a change order that has no state yet, then the order's display name. A null
    /// order, or a failure to load the default workflow, leaves the e-mail tab untouched.
    /// </summary>
    public void SetChangeOrderInformation(ChangeOrder currentCO, string nextStateName, bool isNewComment)
    {
        if (currentCO == null)
        {
            return;
        }

        string stateName = String.Empty;
        if (!String.IsNullOrEmpty(nextStateName))
        {
            stateName = nextStateName;
        }
        else if (currentCO.StateName == null)
        {
            if (currentCO.Workflow == null)
            {
                try
                {
                    // A change order without a workflow gets the server's default one, and that
                    // workflow is stored on the order itself.
                    currentCO.Workflow = COServices.Instance.GetDefaultWorkflow(ConnectionManager.Instance.Connection);
                }
                catch (Exception ex)
                {
                    Library.ShowError(ex, null);
                    return;
                }
            }


            // These four workflow names map to the create state, and every other workflow name
            // maps to the open state.
            if (currentCO.Workflow.Name == "PS6 Change Order" ||
                currentCO.Workflow.Name == "PS6 Change Order Checker" ||
                currentCO.Workflow.Name == "PS7 Change Order" ||
                currentCO.Workflow.Name == "PS7 Change Order Checker")
            {
                stateName = Resource.IDS_CREATE_STATE;
            }
            else
            {
                stateName = Resource.IDS_OPEN_STATE;
            }

        }
        else
        {
            stateName = currentCO.StateDisplayName;
        }

        m_emailTabControl.SetChangeOrderInformation(currentCO.Id, currentCO.Number, stateName, isNewComment);
    }

    private void m_emailTabControl_OnTabDataChanged(object sender, TabDataChangedEventArgs e)
    {
        m_OkButton.Enabled = e.ValidationResult;
    }

    private void InitializePopupMessageBar()
    {
        this.PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.Information);
        this.PopupMessageBarControl.Message = Resource.emailConfigError;
        this.PopupMessageBarControl.Click += this.PopupMessageBarControl_Click;
        this.PopupMessageBarControl.ResizeParent = false;
        this.PopupMessageBarControl.Hide();
        return;
    }

    private void PopupMessageBarControl_Click(object sender, EventArgs e)
    {
        Library.ShowMessage(Resource.emailConfigError, ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.OK);
        return;
    }

    /// <summary>
    /// Show and Hide are called only when the visibility would actually change.
    /// </summary>
    private void ShowPopupMessageBar()
    {
        if (!this.PopupMessageBarControl.Visible)
        {
            this.PopupMessageBarControl.Show();
        }

        return;
    }

    private void HidePopupMessageBar()
    {
        if (this.PopupMessageBarControl.Visible)
        {
            this.PopupMessageBarControl.Hide();
        }

        return;
    }

    private void m_OkButton_Click(object sender, EventArgs e)
    {

        PerformanceLoggingUtil.LogPerformanceMessage("CommentActionDialog_OKButtonClicked");

        try
        {
            // Read-only mode closes as Cancel, so the Message is never written to.
            if (m_commentActionControl.Mode == CommentActionControl.OpenMode.READONLY_MODE)
            {
                this.DialogResult = DialogResult.Cancel;
                return;
            }

            // Invalid e-mail data keeps the dialog open with its marks shown, so the comment can
            // be corrected and is not lost.
            if (!m_emailTabControl.IsTabDataValid())
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // The pattern strips only leading whitespace. "  Fix" becomes "Fix", trailing spaces
            // are kept, and a title of only spaces becomes empty, which leads to the error branch.
            string tmpTitle = m_commentActionControl.Title.Text;
            string pattern = @"^\s+";
            Regex reg = new Regex(pattern);
            tmpTitle = reg.Replace(tmpTitle, String.Empty);
            if (null != tmpTitle && tmpTitle.Length != 0)
            {
                if (m_commentActionControl.Message == null)
                {
                    // A new comment is stamped with the current connection's user name and ID.
                    m_commentActionControl.Message = new Message(ConnectionManager.Instance.Connection.UserName, ConnectionManager.Instance.Connection.UserID);
                }

                List<long> AttachFileIds = null;
                if (m_commentActionControl != null)
                {
                    AttachFileIds = m_commentActionControl.AttachFileIds;
                }

                // The existing attachment list is replaced only when the control returns a list.
                if (AttachFileIds != null)
                {
                    m_commentActionControl.Message.AttachFileIds = AttachFileIds;
                }

                m_commentActionControl.Message.Title = tmpTitle;
                m_commentActionControl.Message.Content = m_commentActionControl.Comment.Text;
            }
            else
            {
                // After the error, the dialog stays open because the OK button carries no
                // DialogResult of its own.
                Cursor.Current = Cursors.WaitCursor;
                String errMsg = Resource.IDS_MESSAGE_TITLE_NULL_WARNING;
                string errHdr = Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE;
                Library.ShowError(errMsg, errHdr);
                return;
            }
        }
        catch
        {
        }

        // Reached after the Message has been filled in.
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    private void m_CancelButton_Click(object sender, EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
    }

    private void m_HelpButton_Click(object sender, EventArgs e)
    {
        this.ShowHelp();
    }

    private void m_commentActionControl_OnTitleTextInvoke(object sender, EventArgs e)
    {
        m_OkButton_Click(sender, e);
    }

    /// <summary>
    /// When e-mail notification is unsupported, the copy-to-e-mail button is disabled and the
    /// configuration bar appears; clicking the bar explains the reason.
    /// </summary>
    private void CommentActionDialog_Load(object sender, EventArgs e)
    {
        m_addCommentToEmailBtn.Enabled = m_emailTabControl.SupportEmailNotification;

        bool isEmailConfig = m_emailTabControl.SupportEmailNotification;
        if (!isEmailConfig)
        {
            this.ShowPopupMessageBar();
            return;
        }

        this.HidePopupMessageBar();
    }
    private void m_addCommentToEmailBtn_Click(object sender, EventArgs e)
    {
        // Surrounding whitespace is trimmed before the comment text is handed to the e-mail tab.
        m_emailTabControl.AddCommentToEmail(m_commentActionControl.Comment.Text.Trim());
    }
}
