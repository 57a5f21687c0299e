// Stand-in for a node of the grid suite's tree list, on a WinForms tree node.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public class TreeListNode : TreeNode
    {
        public TreeListNode(int id, string text) : base(text)
        {
            Id = id;
        }

        /// <summary>The node's number, unique in its tree list.</summary>
        public int Id { get; private set; }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        public TreeList TreeList
        {
            get { return TreeView as TreeList; }
        }
    }
}
