// Stand-in for the grid suite's choice of the split container panel that keeps its size.
namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel
    {
        None,
        Panel1,
        Panel2
    }
}
