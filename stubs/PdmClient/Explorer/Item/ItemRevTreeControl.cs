// Stand-in for the PDM desktop client's item explorer part: a tree of item revisions with a check box each; a checked item is added to the change order.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    public abstract class ItemRevTreeControl : UserControl, IExplorerControl
    {
        private readonly TreeView m_tree = new TreeView();
        private readonly ExplorerSelectionContainer m_selectionSet = new ExplorerSelectionContainer();
        private readonly GridCustomizer m_customizer = new GridCustomizer();
        private readonly CommandProviderSet m_commandProviders = new CommandProviderSet();
        private readonly List<ItemRevision> m_shown = new List<ItemRevision>();
        private bool m_filling;

        protected ItemRevTreeControl()
        {
            m_tree.Dock = DockStyle.Fill;
            m_tree.CheckBoxes = true;
            m_tree.HideSelection = false;
            m_tree.AfterCheck += new TreeViewEventHandler(OnAfterCheck);
            m_tree.AfterSelect += new TreeViewEventHandler(OnAfterSelect);
            Controls.Add(m_tree);
        }

        public ItemDataMgr ExplorerDataModel { get; set; }

        public ComponentMode Mode { get; set; }

        public Control Control
        {
            get { return this; }
        }

        public ExplorerSelectionSet SelectionSet
        {
            get { return m_selectionSet; }
        }

        public ICustomizer Customizer
        {
            get { return m_customizer; }
        }

        public CommandProviderSet CommandProviders
        {
            get { return m_commandProviders; }
        }

        public ISelectionProvider SelectionProvider
        {
            get { return m_selectionSet; }
        }

        public void Activate(IExplorerObject activatedObject)
        {
        }

        public void Deactivate()
        {
        }

        void IExplorerControl.Refresh()
        {
            Populate();
        }

        public void SetSelection(IExplorerObject selection, SetSelectionCallback callback)
        {
            if (callback != null)
            {
                callback(false);
            }
        }

        /// <summary>The item revisions the tree shows, each once.</summary>
        public List<ItemRevision> GetFullItemRevisionList()
        {
            return new List<ItemRevision>(m_shown);
        }

        public IList GetSelectedTreeListNodes()
        {
            ArrayList nodes = new ArrayList();
            if (m_tree.SelectedNode != null)
            {
                nodes.Add(m_tree.SelectedNode);
            }
            return nodes;
        }

        public void Repopulate(bool reload)
        {
            Populate();
        }

        /// <summary>Builds the tree again from the data model.</summary>
        public void Populate()
        {
            m_filling = true;
            try
            {
                m_tree.Nodes.Clear();
                m_shown.Clear();
                if (ExplorerDataModel != null)
                {
                    Fill(m_tree.Nodes);
                }
                m_tree.ExpandAll();
            }
            finally
            {
                m_filling = false;
            }
        }

        /// <summary>Shows the marks of the item revisions again.</summary>
        public void Synchronize()
        {
            Populate();
        }

        /// <summary>The revisions shown below the given one.</summary>
        protected abstract List<ItemRevision> Next(ItemRevision itemRevision);

        /// <summary>The target revision and, below it, the revisions Next gives, level by level.</summary>
        private void Fill(TreeNodeCollection nodes)
        {
            ItemRevision target = ItemServices.Instance.GetItemRevisionByItemIterationId(
                Application.VaultBase.ConnectionManager.Instance.Connection, ExplorerDataModel.TargetItemIterationId);
            if (target != null)
            {
                AddTree(nodes, ExplorerDataModel.GetTipItemRevisionByMasterID(target.MasterId), Next, new List<long>());
            }
        }

        protected TreeNode AddNode(TreeNodeCollection nodes, ItemRevision itemRevision)
        {
            ItemUIObject uiObject = new ItemUIObject(itemRevision);
            TreeNode node = new TreeNode(itemRevision.Number + " - " + itemRevision.Title);
            node.Tag = uiObject;
            node.Checked = itemRevision.AddToCO != ItemRevision.AddToCOTypes.Referenced;
            nodes.Add(node);
            if (!m_shown.Contains(itemRevision))
            {
                m_shown.Add(itemRevision);
            }
            return node;
        }

        /// <summary>Adds the revision and, below it, the revisions the next function gives, stopping at a loop.</summary>
        protected void AddTree(TreeNodeCollection nodes, ItemRevision itemRevision, System.Func<ItemRevision, List<ItemRevision>> next, List<long> path)
        {
            TreeNode node = AddNode(nodes, itemRevision);
            if (path.Contains(itemRevision.MasterId))
            {
                return;
            }
            path.Add(itemRevision.MasterId);
            foreach (ItemRevision nextRevision in next(itemRevision))
            {
                AddTree(node.Nodes, nextRevision, next, path);
            }
            path.Remove(itemRevision.MasterId);
        }

        public bool QueryCheckState(IExplorerObject explorerObject)
        {
            ItemRevision itemRevision = ItemRevisionOf(explorerObject);
            return itemRevision != null && itemRevision.AddToCO != ItemRevision.AddToCOTypes.Referenced;
        }

        /// <summary>Marks the item to be added, or back to only referenced; the root keeps its mark.</summary>
        public void ChangeCheckState(IExplorerObject explorerObject, bool check)
        {
            ItemRevision itemRevision = ItemRevisionOf(explorerObject);
            if (itemRevision == null || itemRevision.AddToCO == ItemRevision.AddToCOTypes.Root)
            {
                return;
            }
            itemRevision.AddToCO = check ? ItemRevision.AddToCOTypes.Add : ItemRevision.AddToCOTypes.Referenced;
        }

        private static ItemRevision ItemRevisionOf(IExplorerObject explorerObject)
        {
            if (explorerObject is ItemUIObject)
            {
                return ((ItemUIObject)explorerObject).ItemRevision.ItemRevision;
            }
            ItemRevisionExplorerObject itemObject = explorerObject as ItemRevisionExplorerObject;
            return itemObject != null ? itemObject.ItemRevision : null;
        }

        private void OnAfterCheck(object sender, TreeViewEventArgs e)
        {
            if (m_filling)
            {
                return;
            }
            IExplorerObject explorerObject = e.Node.Tag as IExplorerObject;
            ChangeCheckState(explorerObject, e.Node.Checked);
            bool shown = QueryCheckState(explorerObject);
            if (e.Node.Checked != shown)
            {
                e.Node.Checked = shown;
            }
        }

        private void OnAfterSelect(object sender, TreeViewEventArgs e)
        {
            m_selectionSet.Clear();
            if (e.Node != null && e.Node.Tag != null)
            {
                m_selectionSet.Objects.Add(e.Node.Tag);
            }
        }
    }
}
