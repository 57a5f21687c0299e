/*
 * Edits or shows one change-order comment: a title box, a multiline text box, and a button that
 * opens the attached-files dialog. The caller sets Mode, Message or ParentMessage, FileVerList and
 * EnableAttachFile, then calls Populate. Populate fills the boxes according to the mode, locks
 * them in READONLY_MODE and shows the attachment count. Files picked in the dialog are held apart
 * from the comment. Until then the comment's own ids are shown and offered, and AttachFileIds
 * stays null.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Services.Document;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The comment tab of the comment dialog: title, text and the files attached to the comment.
    /// Enter in the title raises OnTitleTextInvoke.
    /// </summary>
    public class CommentActionControl : UserControl
    {
        public enum OpenMode
        {
            UNDEFINED_MODE,
            ADD_MODE,
            ADD_ANYTIME_MODE,
            REPLY_MODE,
            REPLY_ANYTIME_MODE,
            EDIT_MODE,
            READONLY_MODE
        }

        /// <summary>
        /// A reply's title gets this prefix once; a parent title that already starts with it is
        /// kept as is, so "RE: " does not pile up.
        /// </summary>
        private const string REPLY_PREFIX = "RE: ";

        private TextBox m_titleBox;
        private TextBox m_commentBox;
        private Button m_attachButton;
        private Label m_attachLabel;
        /// <summary>
        /// While the mode is undefined, Populate fills no text and leaves the boxes editable.
        /// </summary>
        private OpenMode m_mode = OpenMode.UNDEFINED_MODE;
        private bool m_enableAttachFile = true;
        /// <summary>
        /// Stays null until the attach dialog returns OK.
        /// </summary>
        private List<long> m_attachFileIds;

        public event EventHandler OnTitleTextInvoke;

        public CommentActionControl()
        {
            Label titleLabel = new Label { Text = "Title:", AutoSize = true, Dock = DockStyle.Top };
            m_titleBox = new TextBox { Dock = DockStyle.Top };
            m_titleBox.KeyDown += TitleBox_KeyDown;
            Label commentLabel = new Label { Text = "Comment:", AutoSize = true, Dock = DockStyle.Top };
            m_commentBox = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical, AcceptsReturn = true };
            m_attachButton = new Button { Text = "Attach Files...", AutoSize = true, Dock = DockStyle.Left };
            m_attachButton.Click += AttachButton_Click;
            m_attachLabel = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            Panel attachPanel = new Panel { Dock = DockStyle.Bottom, Height = 30 };
            // The button is added last, so it docks first and sits left of the count label.
            attachPanel.Controls.Add(m_attachLabel);
            attachPanel.Controls.Add(m_attachButton);

            // Docking starts from the last added control: the title label is topmost, then the
            // title box and the comment label, with the panel at the bottom. The comment box,
            // added first, fills the space that is left.
            Controls.Add(m_commentBox);
            Controls.Add(attachPanel);
            Controls.Add(commentLabel);
            Controls.Add(m_titleBox);
            Controls.Add(titleLabel);
        }

        public TextBox Title
        {
            get { return m_titleBox; }
        }

        public TextBox Comment
        {
            get { return m_commentBox; }
        }

        /// <summary>The comment replied to.</summary>
        public Message ParentMessage { get; set; }

        /// <summary>The comment edited or shown; null while a new comment is written.</summary>
        public Message Message { get; set; }

        public OpenMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        public bool EnableAttachFile
        {
            set
            {
                m_enableAttachFile = value;
                // In read-only mode the button stays disabled whatever the flag. The flag is also
                // kept, so Populate can apply it again once the mode is known.
                m_attachButton.Enabled = value && m_mode != OpenMode.READONLY_MODE;
            }
        }

        /// <summary>The change order's files offered in the attach dialog.</summary>
        public List<FileVersion> FileVerList { get; set; }

        /// <summary>The ids of the attached file versions, or null while the attachments are unchanged.</summary>
        public List<long> AttachFileIds
        {
            get { return m_attachFileIds; }
        }

        public void Populate()
        {
            // Edit and read-only modes show the saved title and text, but only when Message is
            // set.
            if ((m_mode == OpenMode.EDIT_MODE || m_mode == OpenMode.READONLY_MODE) && Message != null)
            {
                m_titleBox.Text = Message.Title;
                m_commentBox.Text = Message.Content;
            }
            else if ((m_mode == OpenMode.REPLY_MODE || m_mode == OpenMode.REPLY_ANYTIME_MODE) &&
                     ParentMessage != null && m_titleBox.Text.Length == 0)
            {
                // Filled only while the title box is empty, so text typed before a later Populate
                // is kept.
                m_titleBox.Text = ParentMessage.Title.StartsWith(REPLY_PREFIX) ? ParentMessage.Title : REPLY_PREFIX + ParentMessage.Title;
            }

            bool readOnly = m_mode == OpenMode.READONLY_MODE;
            m_titleBox.ReadOnly = readOnly;
            m_commentBox.ReadOnly = readOnly;
            m_attachButton.Enabled = m_enableAttachFile && !readOnly;
            // Ids picked in the dialog take precedence over the comment's own; with neither, the
            // label is blank.
            ShowAttachCount(m_attachFileIds ?? (Message != null ? Message.AttachFileIds : null));
        }

        private void ShowAttachCount(List<long> ids)
        {
            // A count is shown only when at least one file is attached; zero and null both show
            // nothing.
            m_attachLabel.Text = ids != null && ids.Count > 0 ? ids.Count.ToString() : string.Empty;
        }

        private void TitleBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter && OnTitleTextInvoke != null)
            {
                // Keeps the Enter key from reaching the title box once a listener has handled it.
                e.SuppressKeyPress = true;
                OnTitleTextInvoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the attached-files dialog on the comment's files; the change order's files are
        /// offered to pick from.
        /// </summary>
        private void AttachButton_Click(object sender, EventArgs e)
        {
            // A fresh message for the current user carries a copy of the current ids. The dialog
            // works on that copy, so cancelling leaves both the comment's list and m_attachFileIds
            // unchanged.
            Message msg = new Message(ConnectionManager.Instance.Connection.UserName, ConnectionManager.Instance.Connection.UserID);
            List<long> currentIds = m_attachFileIds ?? (Message != null ? Message.AttachFileIds : null);
            msg.AttachFileIds = currentIds != null ? new List<long>(currentIds) : new List<long>();

            using (AttachedFilesDialog dlg = new AttachedFilesDialog(msg, m_titleBox.Text))
            {
                if (FileVerList != null)
                {
                    dlg.SetAuxFilesTitle(Resource.IDS_ATTACHEDFILESDIALOG_CO_FILES_TITLE);
                    dlg.SetAuxFilesBtnText(Resource.IDS_ATTACHEDFILESDIALOG_CO_FILES_BUTTON);
                    dlg.SetAuxFiles(FileVerList);
                }
                // Adding files is turned off in read-only mode, so the dialog only lists what is
                // attached.
                dlg.EnableAddFiles(m_mode != OpenMode.READONLY_MODE);
                dlg.Populate();
                if (dlg.ShowDialog(FindForm()) == DialogResult.OK)
                {
                    // Only OK replaces the held ids and updates the count.
                    m_attachFileIds = dlg.FileIds;
                    ShowAttachCount(m_attachFileIds);
                }
            }
        }
    }
}
