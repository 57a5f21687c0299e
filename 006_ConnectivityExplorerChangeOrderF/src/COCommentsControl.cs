/*
 * Combines a comment tree (COCommentsBoardControl) and a read-only preview
 * (COCommentsPreviewControl) in a split container, with a button that adds a comment to the
 * assigned change order. Callers set MsgBoard and ChangeOrder, then call Populate, which hands the
 * board to the tree and rebuilds it. The tree's SelectedRowMessage event feeds each selected
 * message to the preview. Adding a comment stores it on the change order's board, marks that board
 * dirty and repopulates, and CommentsHaveSaved clears the dirty flag after the caller saves.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Message = Connectivity.Services.ChangeOrder.Message;



namespace Connectivity.Explorer.ChangeOrderFW
{   
    public class COCommentsControl : System.Windows.Forms.UserControl
    {
        #region Constructor and Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public COCommentsControl()
        {
            InitializeComponent();

            // At design time the tree control skips creating its driver, so calling
            // EnableCommentsEdit on it would dereference a null driver; returning here avoids
            // that.
            if (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime) { return; }

            m_coCommentsBoardControl.EnableCommentsEdit(false);
        }

        /// <summary>
        /// Destructor 
        /// </summary>
        /// <param name="disposing">The disposing</param>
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
        #endregion

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COCommentsControl));
            this.m_addCommentButton = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.m_coCommentsBoardControl = new Connectivity.Explorer.ChangeOrderFW.COCommentsBoardControl();
            this.m_coCommentsPreviewControl = new Connectivity.Explorer.ChangeOrderFW.COCommentsPreviewControl();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_addCommentButton
            // 
            resources.ApplyResources(this.m_addCommentButton, "m_addCommentButton");
            this.m_addCommentButton.Name = "m_addCommentButton";
            this.m_addCommentButton.UseVisualStyleBackColor = true;
            this.m_addCommentButton.Click += new System.EventHandler(this.m_addCommentButton_Click);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.m_coCommentsBoardControl);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.m_coCommentsPreviewControl);
            // 
            // m_coCommentsBoardControl
            // 
            resources.ApplyResources(this.m_coCommentsBoardControl, "m_coCommentsBoardControl");
            this.m_coCommentsBoardControl.MsgBoard = null;
            this.m_coCommentsBoardControl.Name = "m_coCommentsBoardControl";
            this.m_coCommentsBoardControl.SelectionMessage = ((Connectivity.Services.ChangeOrder.Message)(null));
            this.m_coCommentsBoardControl.SelectedRowMessage += new Connectivity.Explorer.ChangeOrderFW.COCommentsBoardControl.GetObjecteByIDDelegate(this.m_coCommentsBoardControl_SelectedRowMessage);
            // 
            // m_coCommentsPreviewControl
            // 
            resources.ApplyResources(this.m_coCommentsPreviewControl, "m_coCommentsPreviewControl");
            this.m_coCommentsPreviewControl.Message = null;
            this.m_coCommentsPreviewControl.Name = "m_coCommentsPreviewControl";
            // 
            // COCommentsControl
            // 
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.m_addCommentButton);
            this.Name = "COCommentsControl";
            resources.ApplyResources(this, "$this");
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Properties

        /// <summary>
        /// Executes an underlying property to get the message board control of CO order         
        /// </summary>
        public COCommentsBoardControl MessageBoardControl
        {
            get { return m_coCommentsBoardControl; }
        }

        /// <summary>
        /// Executes an underlying property to get the customizer
        /// </summary>
        public ICustomizer Customizer
        {
            get
            {
                return m_coCommentsBoardControl.Customizer;
            }
        }

        /// <summary>
        /// Executes an underlying property to get the default Provider
        /// </summary>
        public CommandProviderSet DefaultProviderSet
        {
            get
            {
                return m_coCommentsBoardControl.CommandProviders;
            }
        }

        /// <summary>
        /// Board that Populate passes to the tree. It must be set before the first Populate,
        /// because the tree builds from its root messages and later calls read its IsDirty flag.
        /// </summary>
        public MessageBoard MsgBoard
        {
            get { return m_messageBoard; }
            set { m_messageBoard = value; }
        }

        public ChangeOrder ChangeOrder
        {
            set { m_chgOrder = value; }
        }

        public bool IsDirty
        {
            get
            {
                // The flag is read from the change order's board, fetched through the current
                // connection, not from MsgBoard. With no change order or no board, the control
                // reports clean.
                if (m_chgOrder != null && m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection) != null)
                {
                    return m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty;
                }
                else { return false; }                
            }
        }

        public bool CanEdit 
        { 
            // Holds the last flag given to EnableCommentsEdit and is false until that is called.
            get { return m_bEnableCommentsEdit; } 
        }

        public ComponentMode Mode
        {
            get { return m_mode; }
            set { m_mode = value; }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Allow enable/disable the edition for the Comments
        /// </summary>
        /// <param name="bEnable">Flag that determine if edit can be allowed or not</param>
        public void EnableCommentsEdit(bool bEnable)
        {
            m_bEnableCommentsEdit = bEnable;
            m_coCommentsBoardControl.EnableCommentsEdit(bEnable);
        }
        /// <summary>
        /// This allows to enable the default comments button to enable allow the add of comments
        /// </summary>
        public void EnableAddButton(bool bEnable)
        {
            m_addCommentButton.Enabled = bEnable;
        }
        /// <summary>
        /// Populate the Change Order comments
        /// </summary>
        public void Populate()
        {
            // Rebuilds only the first time after construction or Clear, or when the board has
            // unsaved changes; otherwise the existing tree and selection are kept. The first
            // operand short-circuits, so m_messageBoard.IsDirty is read only once initialized.
            if (m_initialized == false || m_messageBoard.IsDirty == true)
            {
                m_initialized = true;
                // The tree needs the board before its Populate, which clears its nodes, rebuilds
                // from the board's root messages and tries to refocus the previously focused
                // message.
                m_coCommentsBoardControl.MsgBoard = m_messageBoard;
                m_coCommentsBoardControl.Populate();
            }
            PerformanceLoggingUtil.LogPerformanceMessage("COCommentsControl_Populate_Finished");

        }
        /// <summary>
        /// Clear the comments
        /// </summary>
        public void Clear()
        {
            // Only resets the flag; the tree keeps its nodes until the next Populate rebuilds
            // them.
            m_initialized = false;
        }

        public void CommentsHaveSaved()
        {
            if (m_chgOrder != null && m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection) != null)
            {
                // Called after the caller saves, so IsDirty reports false again.
                m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = false;
            }
        }

        #endregion

        #region Events
        /// <summary>
        /// Occur when the user changes the current selection in the tree
        /// </summary>
        /// <param name="msg">The current message</param>
        private void m_coCommentsBoardControl_SelectedRowMessage(Message msg)
        {   
            // The tree raises this on focus changes, after its Populate and when its
            // SelectionMessage is set. The preview's Populate then shows the message content, or
            // an empty box for null.
            m_coCommentsPreviewControl.Message = msg;
            m_coCommentsPreviewControl.Populate();
        }
        /// <summary>
        /// Event associated with the add comment button
        /// </summary>
        /// <param name="sender">The sender object</param>
        /// <param name="e">The event generated</param>
        private void m_addCommentButton_Click(object sender, EventArgs e)
        {            
            String sSubject = Resource.IDS_ADD_COMMENT_TEXT;
            CommentActionDialog dlg = new CommentActionDialog(sSubject, string.Empty, string.Empty);
            dlg.Mode = CommentActionControl.OpenMode.ADD_ANYTIME_MODE;
            
            // Without a change order the button does nothing, since the dialog needs the attached
            // files and the new message is stored on the change order's board.
            if (m_chgOrder != null)
            {   
                dlg.SetChangeOrderInformation(this.m_chgOrder, string.Empty, true);
                dlg.FileVerList = m_chgOrder.AttachedFileVerList(ConnectionManager.Instance.Connection);
                dlg.ShowDialog();
                

                if (dlg.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    // Author fields come from the current connection, and the state comes from the
                    // change order, at the moment the comment is added.
                    dlg.Message.CreateUserID = ConnectionManager.Instance.Connection.UserID;
                    dlg.Message.CreateUser = ConnectionManager.Instance.Connection.UserName;
                    
                    dlg.Message.State = m_chgOrder.StateDisplayName;

                    List<Message> messageList = new List<Message>();

                    messageList.Add(dlg.Message);
                    m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).CreateMessage(dlg.Message);
                    // Marking the board dirty makes IsDirty true. When MsgBoard holds this same
                    // board, it also lets the Populate below get past its initialized check and
                    // rebuild the tree.
                    m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).IsDirty = true;

                    // An email is queued only when the dialog produced one.
                    if (dlg.MessageEmail != null)
                        m_chgOrder.MsgBoard(ConnectionManager.Instance.Connection).AddMessageEmail(dlg.MessageEmail);

                    this.Populate();
                }
            }
        }

        #endregion

        #region Data Members
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private COCommentsPreviewControl m_coCommentsPreviewControl;
        private COCommentsBoardControl m_coCommentsBoardControl;
        private MessageBoard m_messageBoard;
        private ChangeOrder m_chgOrder;
        /// <summary>
        /// False until the first Populate and again after Clear; while it is true, Populate
        /// rebuilds only for a dirty board.
        /// </summary>
        private bool m_initialized = false;
        private System.Windows.Forms.Button m_addCommentButton;///<Button that has the option to add a comment
       /// <summary>
        /// Flag that knows if the object from this page can allow the edit
        /// </summary>
        private bool m_bEnableCommentsEdit;
        private System.Windows.Forms.SplitContainer splitContainer1;

        private ComponentMode m_mode;

        #endregion
    }
}
