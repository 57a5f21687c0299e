// Stand-in for the grid suite's selected nodes of a tree list; the WinForms tree selects one node,
// so adding a node selects it.
using System.Collections;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public class TreeListMultiSelection : IEnumerable<TreeListNode>
    {
        private readonly TreeList m_treeList;

        internal TreeListMultiSelection(TreeList treeList)
        {
            m_treeList = treeList;
        }

        public int Count
        {
            get { return m_treeList.SelectedNode != null ? 1 : 0; }
        }

        public void Add(TreeListNode node)
        {
            m_treeList.SelectedNode = node;
        }

        public void Clear()
        {
            m_treeList.SelectedNode = null;
        }

        public IEnumerator<TreeListNode> GetEnumerator()
        {
            TreeListNode node = m_treeList.SelectedNode as TreeListNode;
            if (node != null)
            {
                yield return node;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
