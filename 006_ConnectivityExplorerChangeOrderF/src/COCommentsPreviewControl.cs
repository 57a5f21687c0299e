using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects.Forum;
using Connectivity.Services.ChangeOrder;

using Connectivity.Application.VaultBase;
using DevExpress.XtraTreeList.Columns;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// Read-only view of the selected comment's Content text.
    /// </summary>
    public class COCommentsPreviewControl : System.Windows.Forms.UserControl
    {
        #region Constructor and Destructor
        /// <summary>
        /// Constructor
        /// </summary>
        public COCommentsPreviewControl()
        {
            this.InitializeComponent();
            // ConfigureUI runs on Load, after the control has been created, not in the
            // constructor.
            this.Load += new EventHandler(this.COCommentsPreviewControl_Load);
        }

        /// <summary>
        /// Event associated with the Load of the object (Ready to paint)
        /// </summary>
        /// <param name="sender">The object that has the event information</param>
        /// <param name="e">The event triggered</param>
        private void COCommentsPreviewControl_Load(object sender, EventArgs e)
        {
            ConfigureUI();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Executes an underlying property to gets/sets the messages
        /// </summary>
        public Message Message
        {
            // Setting Message does not change the text box; Populate must be called afterwards, as
            // the owning control does on each selection change.
            get { return m_message; }
            set { m_message = value; }
        }

        #endregion
        #region Windows Form Designer generated code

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
        

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(COCommentsPreviewControl));
            this.m_textComment = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // m_textComment
            // 
            resources.ApplyResources(this.m_textComment, "m_textComment");
            this.m_textComment.Name = "m_textComment";
            this.m_textComment.ReadOnly = true;
            // 
            // COCommentsPreviewControl
            // 
            this.Controls.Add(this.m_textComment);
            this.Name = "COCommentsPreviewControl";
            resources.ApplyResources(this, "$this");
            this.SizeChanged += new System.EventHandler(this.COCommentsPreviewControl_SizeChanged);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        /// <summary>
        /// Populate the information for the comment
        /// </summary>
        public void Populate()
        {
            // A null message empties the text box, so no earlier comment stays visible.
            if (m_message != null)
            {
                m_textComment.Text = m_message.Content;                
            }
            else 
            { 
                m_textComment.Text = string.Empty;                
            }
        }
        /// <summary>
        /// Configure the properties to show the binding properties
        /// </summary>
        private void ConfigureUI()
        {
        }

        private void COCommentsPreviewControl_SizeChanged(object sender, EventArgs e)
        {
            // Returns at once in the designer; at run time the handler does no work either.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) { return; }
        }

        #region Data Members
        /// <summary>
        /// textBox control
        /// </summary>
        private System.Windows.Forms.TextBox m_textComment;
        /// <summary>
        /// The tooltip for the title
        /// </summary>
        private ToolTip tooltipTitle = new ToolTip();
        /// <summary>
        /// The tooltip for the user
        /// </summary>
        private ToolTip tooltipAuthor = new ToolTip();
        /// <summary>
        /// The tooltip for the state
        /// </summary>
        private ToolTip tooltipStatus = new ToolTip();
        /// <summary>
        /// The tooltip for the date created
        /// </summary>
        private ToolTip tooltipDate = new ToolTip();
        /// <summary>
        /// Contant with an initial delay for the tooltip
        /// </summary>
        private const int InitialDelay = 1000;
        /// <summary>
        /// Constant to set a delay to close the tooltip
        /// </summary>
        private const int AutoPopDelay = 5000;
        /// <summary>
        /// Constant to set a delay to reshow the tooltip
        /// </summary>
        private const int ReshowDelay = 300;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Constant with the length of the field to show the tooltip
        /// </summary>
        private const int MaxLengthConst = 50;
        /// <summary>
        /// Constant with the max amount of fields to show the tooltip
        /// </summary>
        private const int MaxFieldCount = 10;

        /// <summary>
        /// Set through the Message property and read only by Populate.
        /// </summary>
        private Message m_message;
        #endregion
    }
}
