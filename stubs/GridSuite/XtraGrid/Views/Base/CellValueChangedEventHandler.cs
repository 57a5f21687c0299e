// Stand-in for the grid suite's handler of a cell value being edited or changed.
namespace DevExpress.XtraGrid.Views.Base
{
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
}
