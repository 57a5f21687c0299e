// Stand-in for the grid suite's tree list, on a WinForms tree view: nodes made by AppendNode, the
// selected node as the focused one.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.ViewInfo;

namespace DevExpress.XtraTreeList
{
    public class TreeList : TreeView, ISupportInitialize
    {
        private readonly TreeListOptionsSelection m_optionsSelection = new TreeListOptionsSelection();
        private readonly TreeListOptionsView m_optionsView = new TreeListOptionsView();
        private readonly TreeListMultiSelection m_selection;
        private TreeListNode m_focusedNode;
        private int m_nextNodeId;

        public TreeList()
        {
            m_selection = new TreeListMultiSelection(this);
            HideSelection = false;
            FullRowSelect = true;
        }

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;

        public TreeListOptionsSelection OptionsSelection
        {
            get { return m_optionsSelection; }
        }

        public TreeListOptionsView OptionsView
        {
            get { return m_optionsView; }
        }

        public TreeListMultiSelection Selection
        {
            get { return m_selection; }
        }

        public TreeListNode FocusedNode
        {
            get { return SelectedNode as TreeListNode; }
            set
            {
                SelectedNode = value;
                UpdateFocusedNode();
            }
        }

        /// <summary>
        /// Adds a node under a parent node, or at the root for null. Its text is the data, or the
        /// first value where the data is an array of values. The first node added takes the focus.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            object[] values = nodeData as object[];
            object shown = values != null ? (values.Length > 0 ? values[0] : null) : nodeData;
            TreeListNode node = new TreeListNode(m_nextNodeId++, shown == null ? string.Empty : shown.ToString());
            if (parentNode != null)
            {
                parentNode.Nodes.Add(node);
            }
            else
            {
                Nodes.Add(node);
            }
            if (FocusedNode == null)
            {
                // The first node of a filled list takes the focus.
                FocusedNode = node;
            }
            return node;
        }

        public void ClearNodes()
        {
            Nodes.Clear();
            m_nextNodeId = 0;
            UpdateFocusedNode();
        }

        /// <summary>The node with the given number, or null.</summary>
        public TreeListNode FindNodeByID(int id)
        {
            return FindNode(Nodes, id);
        }

        public TreeListHitInfo CalcHitInfo(Point point)
        {
            return new TreeListHitInfo(GetNodeAt(point) as TreeListNode);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            UpdateFocusedNode();
        }

        private void UpdateFocusedNode()
        {
            TreeListNode node = FocusedNode;
            if (node == m_focusedNode)
            {
                return;
            }
            TreeListNode old = m_focusedNode;
            m_focusedNode = node;
            FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(old, node));
        }

        private static TreeListNode FindNode(TreeNodeCollection nodes, int id)
        {
            foreach (TreeNode child in nodes)
            {
                TreeListNode node = child as TreeListNode;
                if (node != null && node.Id == id)
                {
                    return node;
                }
                TreeListNode found = FindNode(child.Nodes, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
