/*
 * Shows and edits the files attached to a change-order message through a hosted
 * MsgFileAttachmentControl, which does the listing, pinning, markup and saving. The constructor
 * loads the control from the message's attached file IDs and pins, sets the caption from the given
 * title, and moves the OK/Cancel/Help row into the control's bottom-right slot. Callers configure
 * it through the pass-through setters and then call Populate, which also shows a warning bar when
 * the control reports a cloaked file. OK saves and collects the resulting file IDs into FileIds;
 * Cancel clears the control's dirty state and closes.
 */
using System;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Connectivity.Services.Document;
using System.Collections.Generic;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class AttachedFilesDialog : ExplorerDialog
    {
        private Button okButton;
        private Button cancelButton;
        private Button helpButton;
        private System.ComponentModel.Container components;
        private MessageBoard m_msgBoard = null;
        private List<long> m_fileIds;
        private MsgFileAttachmentControl msgFilesControl;

        private const string SERVICE_NAME = "C0 AttachFilesDialog";
        private TableLayoutPanel m_tableLayoutPanelButtonRow;
        /// <summary>
        /// Set when the viewer reports Escape; ProcessCmdKey clears it on the next key it handles.
        /// </summary>
        private bool m_isEscInViewer = false;

        public AttachedFilesDialog(Connectivity.Services.ChangeOrder.Message msg, string title)
        {
            InitializeComponent();
            msgFilesControl.ServiceName = SERVICE_NAME;
            msgFilesControl.CurrentMessage = msg;
            msgFilesControl.EnableExplorerObjectMenus = false;
            msgFilesControl.AssociatedFileIdList = msg.AttachFileIds;
            // File objects and pin flags are looked up for the message's attachment IDs before
            // being handed to the control.
            Dictionary<string, Dictionary<File, bool>> filesAndPins = GeneralUtils.GetPinnedFilesByFileIds(msg.AttachFileIds);
            msgFilesControl.SetFiles(filesAndPins);
            msgFilesControl.ObjectNumber = Resource.IDS_COMMENT;
            msgFilesControl.SetExecuteDefaultCmdOnDblClk(false);
            m_fileIds = new List<long>();
            // An empty or whitespace title selects the new-comment caption; otherwise the title is
            // formatted into the standard caption.
            if (String.IsNullOrWhiteSpace(title))
            {
                Text = Resource.IDS_ATTACHEDFILESDIALOG_TITLE_FOR_NEW_COMMENT;
            }
            else
            {
                Text = String.Format(Resource.IDS_ATTACHEDFILESDIALOG_TITLE, title);
            }

            this.FormBorderStyle = FormBorderStyle.Sizable;

            // The button row leaves the form's own layout and is placed by the attachment control
            // at its bottom right.
            this.Controls.Remove(this.m_tableLayoutPanelButtonRow);
            msgFilesControl.SetAuxInsertBottomRightControl(m_tableLayoutPanelButtonRow);

            this.PopupMessageBarControl.Image = FrameworkImages.GetImage(FrameworkImages.ImageIds16.ImageId16_Warning);
            this.PopupMessageBarControl.Message = Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS;
            this.PopupMessageBarControl.Click += PopupMessageBarControl_Click;

            msgFilesControl.escInViewer += ESCInViewer;
        }

        public void SetAuxFilesTitle(string title)
        {
            msgFilesControl.SetAuxFilesTitle(title);
        }
        public void SetAuxFilesBtnText(string btnText)
        {
            msgFilesControl.SetAuxFilesBtnText(btnText);
        }
        public void EnableAddFiles(bool bEnable)
        {
            msgFilesControl.EnableAddFilesAndPinning(bEnable, true, false);
        }
        /// <summary>
        /// The cloaked check runs after Populate so the warning bar reflects the files just loaded.
        /// </summary>
        public void Populate()
        {
            msgFilesControl.Populate();
            if (msgFilesControl.FileCloaked())
                PopupMessageBarControl.Show();
            else
                PopupMessageBarControl.Hide();
        }

        public void EnableMarkup(bool bEnable)
        {
            msgFilesControl.EnableMarkup(bEnable);            
        }

        public void SetAuxFiles(List<FileVersion> files)
        {
            msgFilesControl.SetAuxFiles(files);
        }

        public void SetMarkupFolder(Folder markupFolder)
        {
            msgFilesControl.SetMarkupFolder(markupFolder);
        }

        public void SetCOMarkupFolderConfiguration(ChangeOrderMarkupFolderConfig coMarkupFolderConfig)
        {
            msgFilesControl.SetCOMarkupFolderConfiguration(coMarkupFolderConfig);
        }
        
        /// <summary>
        /// Empty until okButton_Click fills it with one ID per non-null entry of the control's file
        /// list.
        /// </summary>
        public List<long> FileIds
        {
            get { return m_fileIds; }
        }

        public MessageBoard MsgBoard
        {
            get
            {
                return m_msgBoard;
            }
            // Also passed to the attachment control so both use the same board.
            set
            {
                m_msgBoard = value;
                msgFilesControl.MsgBoard = m_msgBoard;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttachedFilesDialog));
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.msgFilesControl = new Connectivity.Explorer.ChangeOrderFW.MsgFileAttachmentControl();
            this.m_tableLayoutPanelButtonRow = new System.Windows.Forms.TableLayoutPanel();
            this.m_tableLayoutPanelButtonRow.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Name = "cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // msgFilesControl
            // 
            resources.ApplyResources(this.msgFilesControl, "msgFilesControl");
            this.msgFilesControl.AssociatedFileIdList = null;
            this.msgFilesControl.CurrentCO = null;
            this.msgFilesControl.CurrentMessage = null;
            this.msgFilesControl.EnableCustomizedContextMenu = false;
            this.msgFilesControl.EnableExplorerObjectMenus = false;
            this.msgFilesControl.MsgBoard = null;
            this.msgFilesControl.Name = "msgFilesControl";
            this.msgFilesControl.NeedRepopulate = false;
            this.msgFilesControl.ObjectNumber = null;
            this.msgFilesControl.ServiceName = "";
            this.m_helpProviderDialog.SetShowHelp(this.msgFilesControl, ((bool)(resources.GetObject("msgFilesControl.ShowHelp"))));
            // 
            // m_tableLayoutPanelButtonRow
            // 
            resources.ApplyResources(this.m_tableLayoutPanelButtonRow, "m_tableLayoutPanelButtonRow");
            this.m_tableLayoutPanelButtonRow.Controls.Add(this.okButton, 0, 0);
            this.m_tableLayoutPanelButtonRow.Controls.Add(this.helpButton, 2, 0);
            this.m_tableLayoutPanelButtonRow.Controls.Add(this.cancelButton, 1, 0);
            this.m_tableLayoutPanelButtonRow.Name = "m_tableLayoutPanelButtonRow";
            this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanelButtonRow, ((bool)(resources.GetObject("m_tableLayoutPanelButtonRow.ShowHelp"))));
            // 
            // AttachedFilesDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.m_tableLayoutPanelButtonRow);
            this.Controls.Add(this.msgFilesControl);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_pscoattachedfilesref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AttachedFilesDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.m_tableLayoutPanelButtonRow.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Clears the control's dirty state before closing, without saving.
        /// </summary>
        private void cancelButton_Click(object sender, System.EventArgs e)
        {
            msgFilesControl.ClearDirty();
            Close();
        }

        /// <summary>
        /// Saves first, then reads the file list back, so the collected IDs come from the saved
        /// state; null entries are skipped.
        /// </summary>
        private void okButton_Click(object sender, System.EventArgs e)
        {
            msgFilesControl.Save();
            List<Connectivity.Explorer.Document.FileVersionAndPin> fileList = msgFilesControl.GetFileNumbersAndPins();
            foreach (Connectivity.Explorer.Document.FileVersionAndPin fp in fileList)
            {
                if (fp != null)
                {
                    m_fileIds.Add(fp.File.Id);
                }
            }
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        void PopupMessageBarControl_Click(object sender, EventArgs e)
        {
            Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(Resource.IDS_PERMISSIONS_CLOAKED_OBJECTS, ExplorerApp.Application.Title, Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.Ok);
        }

        /// <summary>
        /// Puts the Cancel button back when Escape arrives while it is detached, unless the viewer
        /// has just claimed the key. Escape then cancels the dialog again. The flag is reset on
        /// every key, so it affects only the next keystroke.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (!m_isEscInViewer && keyData == Keys.Escape && CancelButton == null)
            {
                CancelButton = cancelButton;
            }
            m_isEscInViewer = false;
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Raised by the attachment control when its viewer handles Escape; detaching CancelButton
        /// keeps that keystroke from also cancelling the dialog.
        /// </summary>
        void ESCInViewer()
        {
            CancelButton = null;
            m_isEscInViewer = true;
        }
    }
}
