// Stand-in for the grid suite's handler of a move of a tree list's focused node.
namespace DevExpress.XtraTreeList
{
    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
}
