// Stand-in for the grid suite's kinds of editor buttons.
namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph,
        Close,
        Right,
        Left,
        Up,
        Down,
        OK,
        Plus,
        Minus,
        Redo,
        Undo,
        Delete,
        Ellipsis,
        Combo,
        DropDown,
        Search,
        Clear
    }
}
