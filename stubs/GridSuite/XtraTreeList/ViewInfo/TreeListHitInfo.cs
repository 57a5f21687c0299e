// Stand-in for the grid suite's answer to what lies under a point of a tree list.
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.ViewInfo
{
    public class TreeListHitInfo
    {
        public TreeListHitInfo(TreeListNode node)
        {
            Node = node;
        }

        /// <summary>The node under the point, or null.</summary>
        public TreeListNode Node { get; private set; }
    }
}
