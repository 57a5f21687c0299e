// Stand-in for the PDM desktop client's document explorer part: picks a folder of the server, and can make a new one.
using System.Linq;
using System.Windows.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Request.Document;
using Connectivity.Services.Document;

namespace Connectivity.Explorer.Document
{
    public class SelectFolderDialog : Form
    {
        private readonly TreeView m_tree = new TreeView();
        private readonly Button m_newFolderButton = new Button();
        private readonly FolderRequestWrapper m_root;
        private bool m_filling;

        public SelectFolderDialog(FolderRequestWrapper root)
            : this(root, root.Folder.FullName, string.Empty)
        {
        }

        public SelectFolderDialog(FolderRequestWrapper root, string initialFolderPath, string title)
        {
            m_root = root;
            InitialFolderPath = initialFolderPath;
            SelectedFolderPath = initialFolderPath;
            Text = string.IsNullOrEmpty(title) ? "Select Folder" : title;
            m_tree.Dock = DockStyle.Fill;
            m_tree.HideSelection = false;
            m_tree.AfterSelect += delegate { if (!m_filling) SelectedFolderPath = (string)m_tree.SelectedNode.Tag; };
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            m_newFolderButton.Text = "New Folder";
            m_newFolderButton.Dock = DockStyle.Bottom;
            m_newFolderButton.Visible = false;
            m_newFolderButton.Click += delegate { CreateFolder("New Folder"); };
            Controls.Add(m_tree);
            Controls.Add(m_newFolderButton);
            Controls.Add(ok);
            AcceptButton = ok;
            FillTree();
        }

        public string InitialFolderPath { get; private set; }

        public string SelectedFolderPath { get; set; }

        public bool NewFolderCreated { get; private set; }

        public Folder SelectedFolder
        {
            get
            {
                var store = ConnectionManager.Instance.Connection.WebServiceManager.Store;
                var folder = store.FindFolder(SelectedFolderPath);
                return folder == null ? null : new Folder(folder);
            }
        }

        public void EnableNewFolder()
        {
            m_newFolderButton.Visible = true;
        }

        /// <summary>Makes a folder under the selected one and selects it.</summary>
        public Folder CreateFolder(string name)
        {
            var store = ConnectionManager.Instance.Connection.WebServiceManager.Store;
            var parent = store.FindFolder(SelectedFolderPath) ?? m_root.Folder;
            var folder = store.AddFolder(name, parent.Id, false);
            NewFolderCreated = true;
            SelectedFolderPath = folder.FullName;
            FillTree();
            return new Folder(folder);
        }

        private void FillTree()
        {
            var store = ConnectionManager.Instance.Connection.WebServiceManager.Store;
            m_filling = true;
            m_tree.Nodes.Clear();
            TreeNode rootNode = AddNode(m_tree.Nodes, m_root.Folder);
            AddChildren(store, rootNode, m_root.Folder.Id);
            m_tree.ExpandAll();
            m_filling = false;
        }

        private void AddChildren(PdmServer.Store.PdmStore store, TreeNode node, long folderId)
        {
            foreach (var child in store.Folders.Where(f => f.ParId == folderId))
            {
                AddChildren(store, AddNode(node.Nodes, child), child.Id);
            }
        }

        private TreeNode AddNode(TreeNodeCollection nodes, Autodesk.Connectivity.WebServices.Folder folder)
        {
            TreeNode node = nodes.Add(folder.Name);
            node.Tag = folder.FullName;
            if (folder.FullName == SelectedFolderPath)
            {
                m_tree.SelectedNode = node;
            }
            return node;
        }
    }
}
