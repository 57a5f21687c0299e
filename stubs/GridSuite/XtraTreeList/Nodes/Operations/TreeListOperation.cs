// Stand-in for the grid suite's operation on every node of a tree list: the comments board imports its namespace and uses no member.
namespace DevExpress.XtraTreeList.Nodes.Operations
{
    public abstract class TreeListOperation
    {
    }
}
