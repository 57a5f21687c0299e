// Stand-in for the PDM desktop client's explorer framework: fills a tree list with explorer objects, one node each.
using System;
using System.Collections.Generic;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

namespace Connectivity.Explorer.Framework
{
    public class TreeListDriver : ExplorerObjectDriver
    {
        private readonly TreeList m_treeList;

        public TreeListDriver(TreeList treeList, string contextName)
            : base(contextName)
        {
            m_treeList = treeList;
            m_treeList.FocusedNodeChanged += new FocusedNodeChangedEventHandler(OnFocusedNodeChanged);
        }

        public static IExplorerObject GetExplorerObjectFromNode(TreeListNode node)
        {
            return node == null ? null : node.Tag as IExplorerObject;
        }

        /// <summary>Adds a node for the object under the node with the given id, or at the top for -1; returns the new node's id.</summary>
        public long AddObject(IExplorerObject obj, long parentNodeId, ImageInfo imageInfo)
        {
            TreeListNode parent = parentNodeId < 0 ? null : m_treeList.FindNodeByID((int)parentNodeId);
            TreeListNode node = m_treeList.AppendNode(obj.Name, parent);
            node.Tag = obj;
            if (imageInfo != null)
            {
                node.ImageKey = imageInfo.Key;
                node.SelectedImageKey = imageInfo.Key;
            }
            return node.Id;
        }

        public override void ClearObjects()
        {
            m_treeList.ClearNodes();
        }

        public void Apply()
        {
            m_treeList.ExpandAll();
            RaisePopulateComplete();
        }

        public bool HasNodes()
        {
            return m_treeList.Nodes.Count > 0;
        }

        public void SetFocus(TreeListNode node)
        {
            m_treeList.FocusedNode = node;
        }

        public IExplorerObject GetFocusedObject()
        {
            return GetExplorerObjectFromNode(m_treeList.FocusedNode);
        }

        private void OnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            List<IExplorerObject> selected = new List<IExplorerObject>();
            IExplorerObject focused = GetFocusedObject();
            if (focused != null)
            {
                selected.Add(focused);
            }
            UpdateSelectionSet(selected);
        }
    }
}
