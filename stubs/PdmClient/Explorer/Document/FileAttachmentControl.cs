// Stand-in for the PDM desktop client's document explorer part: the list of attached files, grouped by folder, with attach and detach.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class FileAttachmentControl : UserControl
    {
        /// <summary>Asked with the files the user attaches; answers the ones taken.</summary>
        public delegate List<FileVersion> SendNewAttachedFiles(List<FileVersionAndPin> newAttachedFiles);

        /// <summary>Asked with the files (FileVersionExplorerObject) the user detaches; answers the ones let go.</summary>
        public delegate List<FileVersionExplorerObject> SendNewDetachedFiles(IList newDetachedFiles);

        private readonly ListView m_list = new ListView();
        private readonly ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();

        public FileAttachmentControl()
        {
            m_list.Dock = DockStyle.Fill;
            m_list.View = View.Details;
            m_list.FullRowSelect = true;
            m_list.Columns.Add("Name", 200);
            m_list.Columns.Add("Version", 60);
            m_list.Columns.Add("Folder", 200);
            m_list.SelectedIndexChanged += delegate { UpdateSelection(); };
            Controls.Add(m_list);
        }

        public event SendNewAttachedFiles OnAttachedFiles;

        public event SendNewDetachedFiles OnDetachedFiles;

        public event System.EventHandler SelectedFilesChanged;

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
        }

        /// <summary>The files shown, with whether each is pinned to its version.</summary>
        public List<FileVersionAndPin> Files
        {
            get
            {
                return m_list.Items.Cast<ListViewItem>().Select(i => (FileVersionAndPin)i.Tag).ToList();
            }
        }

        /// <summary>Shows the files, by folder path.</summary>
        public void SetFiles(Dictionary<string, Dictionary<File, bool>> filesByFolder)
        {
            m_list.Items.Clear();
            foreach (KeyValuePair<string, Dictionary<File, bool>> folder in filesByFolder)
            {
                foreach (KeyValuePair<File, bool> file in folder.Value)
                {
                    Add(new FileVersionAndPin(file.Key.FileVersion, file.Value), folder.Key);
                }
            }
        }

        /// <summary>Offers the files to the listeners and shows the ones they take.</summary>
        public void AttachFiles(List<FileVersionAndPin> files)
        {
            SendNewAttachedFiles handler = OnAttachedFiles;
            List<FileVersion> taken = handler != null ? handler(files) : files.ConvertAll(f => f.File);
            foreach (FileVersionAndPin file in files.Where(f => taken.Contains(f.File)))
            {
                Add(file, FolderServices.Instance.GetFolder(ConnectionManager.Instance.Connection, file.File.FolderId).FullName);
            }
        }

        /// <summary>Offers the selected files to the listeners and takes away the ones they let go.</summary>
        public void DetachSelectedFiles()
        {
            ArrayList selected = new ArrayList(m_list.SelectedItems.Cast<ListViewItem>()
                .Select(i => new FileVersionExplorerObject(((FileVersionAndPin)i.Tag).File)).ToList());
            SendNewDetachedFiles handler = OnDetachedFiles;
            List<FileVersionExplorerObject> released = handler != null ? handler(selected) : selected.Cast<FileVersionExplorerObject>().ToList();
            foreach (ListViewItem item in m_list.Items.Cast<ListViewItem>().ToList())
            {
                if (released.Any(r => r.FileVersion.Equals(((FileVersionAndPin)item.Tag).File)))
                {
                    m_list.Items.Remove(item);
                }
            }
        }

        private void Add(FileVersionAndPin file, string folder)
        {
            ListViewItem item = new ListViewItem(new[] { file.File.Name, file.File.VersionNumber + (file.IsPinned ? " (pinned)" : string.Empty), folder });
            item.Tag = file;
            m_list.Items.Add(item);
        }

        private void UpdateSelection()
        {
            m_selectionSet.Clear();
            foreach (ListViewItem item in m_list.SelectedItems)
            {
                m_selectionSet.Objects.Add(new FileVersionExplorerObject(((FileVersionAndPin)item.Tag).File));
            }
            System.EventHandler handler = SelectedFilesChanged;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }
    }
}
