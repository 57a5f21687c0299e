// Stand-in for the grid suite's text-entry modes of an editor.
namespace DevExpress.XtraEditors.Controls
{
    public enum TextEditStyles
    {
        Standard,
        HideTextEditor,
        DisableTextEditor
    }
}
