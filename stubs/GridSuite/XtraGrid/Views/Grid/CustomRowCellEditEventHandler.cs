// Stand-in for the grid suite's handler of choosing the editor of one cell.
namespace DevExpress.XtraGrid.Views.Grid
{
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);
}
