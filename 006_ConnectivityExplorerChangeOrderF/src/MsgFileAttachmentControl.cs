using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Message = Connectivity.Services.ChangeOrder.Message;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The files tab of a change order and the file list of a comment: the attached files with
    /// their pins beside the file viewer and its markup. Below them an optional row offers
    /// "auxiliary" files (those of the change order) to attach and hosts the caller's buttons.
    /// </summary>
    public class MsgFileAttachmentControl : UserControl
    {
        public delegate void EscInViewer();

        /// <summary>Raised when Escape is pressed in the viewer, before the form sees it.</summary>
        public event EscInViewer escInViewer;

        private readonly FileAndViewControl m_fileAndViewControl;
        private readonly Panel m_auxPanel;
        private readonly Label m_auxFilesLabel;
        private readonly Button m_auxFilesButton;
        private readonly Button m_attachButton;
        private readonly Button m_detachButton;
        private FileViewMarkupControl m_markupControl;
        private readonly CommandProviderSet m_providerSet = new CommandProviderSet();
        private readonly ArrayList m_newMarkupList = new ArrayList();
        private Dictionary<string, Dictionary<File, bool>> m_files;
        private List<FileVersion> m_auxFiles = new List<FileVersion>();
        private ChangeOrderMarkupFolderConfig m_markupFolderConfig = ChangeOrderMarkupFolderConfig.ProjectWorkingFolder;
        private Folder m_markupFolder;
        private bool m_markupDirty;
        private bool m_enableMarkup;
        private bool m_enablePinning;

        /// <summary>The files and pins as last shown, to tell whether the user changed them.</summary>
        private List<FileVersionAndPin> m_shownFiles = new List<FileVersionAndPin>();

        public MsgFileAttachmentControl()
        {
            m_fileAndViewControl = new FileAndViewControl();
            m_fileAndViewControl.Dock = DockStyle.Fill;
            m_fileAndViewControl.OnTabPageControlCreated += FileAndViewControl_OnTabPageControlCreated;

            m_auxFilesLabel = new Label { AutoSize = true, Dock = DockStyle.Left, TextAlign = System.Drawing.ContentAlignment.MiddleLeft, Visible = false };
            m_auxFilesButton = new Button { AutoSize = true, Dock = DockStyle.Left, Visible = false };
            m_auxFilesButton.Click += AuxFilesButton_Click;
            m_attachButton = new Button { Text = "Attach...", AutoSize = true, Dock = DockStyle.Left, Enabled = false };
            m_attachButton.Click += AttachButton_Click;
            m_detachButton = new Button { Text = "Detach", AutoSize = true, Dock = DockStyle.Left, Enabled = false };
            m_detachButton.Click += delegate { m_fileAndViewControl.FileAttachmentControl.DetachSelectedFiles(); };
            m_auxPanel = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            m_auxPanel.Controls.Add(m_auxFilesButton);
            m_auxPanel.Controls.Add(m_auxFilesLabel);
            m_auxPanel.Controls.Add(m_detachButton);
            m_auxPanel.Controls.Add(m_attachButton);

            Controls.Add(m_fileAndViewControl);
            Controls.Add(m_auxPanel);
        }

        public FileAndViewControl FileAndViewControl
        {
            get { return m_fileAndViewControl; }
        }

        public string ServiceName { get; set; }

        public ChangeOrder CurrentCO { get; set; }

        public Message CurrentMessage { get; set; }

        public MessageBoard MsgBoard { get; set; }

        /// <summary>The number of the change order, or the word comment, the files belong to.</summary>
        public string ObjectNumber { get; set; }

        /// <summary>The ids of the file versions attached by hand.</summary>
        public List<long> AssociatedFileIdList { get; set; }

        /// <summary>Set when the files must be shown again although the list was given before.</summary>
        public bool NeedRepopulate { get; set; }

        public bool EnableExplorerObjectMenus { get; set; }

        public bool EnableCustomizedContextMenu { get; set; }

        public bool ExecuteDefaultCmdOnDblClk { get; private set; }

        /// <summary>The list keeps no grid state of its own.</summary>
        public ICustomizer Customizer
        {
            get { return null; }
        }

        public CommandProviderSet DefaultProviderSet
        {
            get { return m_providerSet; }
        }

        /// <summary>The names of the markup files made since the last save.</summary>
        public ArrayList NewMarkupList
        {
            get { return m_newMarkupList; }
        }

        public void SetExecuteDefaultCmdOnDblClk(bool execute)
        {
            ExecuteDefaultCmdOnDblClk = execute;
        }

        /// <summary>Adds the "associated items" sub-tab to the file viewer.</summary>
        public void EnableFileAssociatedItems()
        {
            m_fileAndViewControl.AddTabPageControl(new FileAssociatedItemsControl());
        }

        public void EnableMarkup(bool enable)
        {
            m_enableMarkup = enable;
            EnsureViewerTab();
        }

        /// <summary>
        /// Adding files also allows to detach them; detaching alone can be allowed by the third flag.
        /// </summary>
        public void EnableAddFilesAndPinning(bool enableAddFiles, bool enablePinning, bool enableDetachOnly)
        {
            m_attachButton.Enabled = enableAddFiles;
            m_detachButton.Enabled = enableAddFiles || enableDetachOnly;
            m_enablePinning = enablePinning;
            m_auxFilesButton.Enabled = enableAddFiles;
        }

        public void SetCOMarkupFolderConfiguration(ChangeOrderMarkupFolderConfig config)
        {
            m_markupFolderConfig = config;
        }

        public void SetMarkupFolder(Folder folder)
        {
            m_markupFolder = folder;
        }

        /// <summary>The files to show, as the file helpers group them, with their pins.</summary>
        public void SetFiles(Dictionary<string, Dictionary<File, bool>> files)
        {
            m_files = files;
        }

        /// <summary>Called when the tab is shown: the viewer tab is added once listeners can hear of it.</summary>
        public void Activate()
        {
            EnsureViewerTab();
        }

        /// <summary>Called when the preview goes away: the files shown are dropped.</summary>
        public void Deactivate()
        {
            Clear();
        }

        public void Populate()
        {
            m_fileAndViewControl.FileAttachmentControl.SetFiles(m_files ?? new Dictionary<string, Dictionary<File, bool>>());
            m_shownFiles = GetFileNumbersAndPins();
            EnsureViewerTab();
            NeedRepopulate = false;
        }

        public void Clear()
        {
            m_files = null;
            m_newMarkupList.Clear();
            m_markupDirty = false;
            m_fileAndViewControl.FileAttachmentControl.SetFiles(new Dictionary<string, Dictionary<File, bool>>());
            m_shownFiles = new List<FileVersionAndPin>();
        }

        /// <summary>The files shown now, with their pins, after the user's attaches and detaches.</summary>
        public List<FileVersionAndPin> GetFileNumbersAndPins()
        {
            return new List<FileVersionAndPin>(m_fileAndViewControl.FileAttachmentControl.Files);
        }

        public bool IsDirty()
        {
            List<FileVersionAndPin> files = GetFileNumbersAndPins();
            return m_markupDirty || files.Count != m_shownFiles.Count ||
                   files.Exists(f => !m_shownFiles.Exists(s => s.File.Id == f.File.Id && s.IsPinned == f.IsPinned));
        }

        /// <summary>
        /// The viewer saves a markup in the vault when it makes it, so the last file is saved
        /// once its markup was reported.
        /// </summary>
        public bool IsLastFileSaved()
        {
            return true;
        }

        public void ClearDirty()
        {
            m_markupDirty = false;
            m_newMarkupList.Clear();
            m_shownFiles = GetFileNumbersAndPins();
        }

        /// <summary>A comment's files are written back to the comment.</summary>
        public void Save()
        {
            if (CurrentMessage != null)
            {
                List<long> fileIds = new List<long>();
                foreach (FileVersionAndPin fileAndPin in GetFileNumbersAndPins())
                {
                    fileIds.Add(fileAndPin.File.Id);
                }
                CurrentMessage.AttachFileIds = fileIds;
            }
        }

        /// <summary>True when some file given to show is hidden from the user.</summary>
        public bool FileCloaked()
        {
            if (m_files != null)
            {
                foreach (Dictionary<File, bool> group in m_files.Values)
                {
                    foreach (File file in group.Keys)
                    {
                        if (file.Cloaked)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public void SetAuxInsertBottomRightControl(Control control)
        {
            control.Dock = DockStyle.Right;
            m_auxPanel.Controls.Add(control);
        }

        public void SetAuxFilesTitle(string title)
        {
            m_auxFilesLabel.Text = title;
            m_auxFilesLabel.Visible = true;
        }

        public void SetAuxFilesBtnText(string text)
        {
            m_auxFilesButton.Text = text;
        }

        public void SetAuxFiles(List<FileVersion> files)
        {
            m_auxFiles = files ?? new List<FileVersion>();
            m_auxFilesButton.Visible = true;
        }

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape && escInViewer != null &&
                m_fileAndViewControl.ContainsFocus && !m_fileAndViewControl.FileAttachmentControl.ContainsFocus)
            {
                escInViewer();
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Adds the viewer tab, where markups are made, once a listener can hear of it, and sets
        /// whether markups may be made and where they go (beside the file, or the chosen folder).
        /// </summary>
        private void EnsureViewerTab()
        {
            if (m_markupControl == null)
            {
                m_markupControl = new FileViewMarkupControl();
                m_fileAndViewControl.AddTabPageControl(m_markupControl);
            }
            m_markupControl.Enabled = m_enableMarkup;
            m_markupControl.MarkupFolder = m_markupFolderConfig == ChangeOrderMarkupFolderConfig.CustomizedFolder ? m_markupFolder : null;
        }

        /// <summary>
        /// Lets the user search the files to attach; they are pinned to their version where
        /// pinning is on.
        /// </summary>
        private void AttachButton_Click(object sender, EventArgs e)
        {
            using (AdvancedSearchForm search = new AdvancedSearchForm(true, false))
            {
                search.SearchObjectType = typeof(FileExplorerObject);
                if (search.ShowDialog(FindForm()) != DialogResult.OK)
                {
                    return;
                }
                List<FileVersionAndPin> picked = new List<FileVersionAndPin>();
                foreach (object selected in search.SelectionSet.Objects)
                {
                    FileVersionExplorerObject versionObject = selected as FileVersionExplorerObject;
                    FileExplorerObject fileObject = selected as FileExplorerObject;
                    if (versionObject != null || fileObject != null)
                    {
                        picked.Add(new FileVersionAndPin(versionObject != null ? versionObject.FileVersion : fileObject.File.FileVersion, m_enablePinning));
                    }
                }
                m_fileAndViewControl.FileAttachmentControl.AttachFiles(picked);
            }
        }

        private void FileAndViewControl_OnTabPageControlCreated(object sender, TabPageControlCreatedEventAgrs e)
        {
            FileViewMarkupControl markupControl = e.TabPageControl as FileViewMarkupControl;
            if (markupControl != null)
            {
                markupControl.OnMarkupFileCreated += MarkupControl_OnMarkupFileCreated;
            }
        }

        private void MarkupControl_OnMarkupFileCreated(FileVersion markupFile)
        {
            m_newMarkupList.Add(markupFile.Name);
            m_markupDirty = true;
        }

        /// <summary>
        /// Lets the user pick among the auxiliary files and attaches the picked ones.
        /// </summary>
        private void AuxFilesButton_Click(object sender, EventArgs e)
        {
            using (Form picker = new Form())
            {
                CheckedListBox fileList = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (FileVersion file in m_auxFiles)
                {
                    fileList.Items.Add(file.Name);
                }
                Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                picker.Text = m_auxFilesLabel.Text;
                picker.Controls.Add(fileList);
                picker.Controls.Add(okButton);
                picker.AcceptButton = okButton;
                picker.StartPosition = FormStartPosition.CenterParent;
                if (picker.ShowDialog(FindForm()) != DialogResult.OK)
                {
                    return;
                }
                List<FileVersionAndPin> picked = new List<FileVersionAndPin>();
                foreach (int index in fileList.CheckedIndices)
                {
                    picked.Add(new FileVersionAndPin(m_auxFiles[index], m_enablePinning));
                }
                m_fileAndViewControl.FileAttachmentControl.AttachFiles(picked);
            }
        }
    }
}
