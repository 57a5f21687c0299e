// Stand-in for the grid suite's choice of where cell editor buttons show.
namespace DevExpress.XtraGrid.Views.Base
{
    public enum ShowButtonModeEnum
    {
        Default,
        ShowAlways,
        ShowForFocusedCell,
        ShowForFocusedRow,
        ShowOnlyInEditor
    }
}
