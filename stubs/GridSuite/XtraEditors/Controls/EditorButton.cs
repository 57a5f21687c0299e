// Stand-in for a button of a grid-suite editor (the drop-down arrow of a combo or date box).
namespace DevExpress.XtraEditors.Controls
{
    public class EditorButton
    {
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
            Visible = true;
        }

        public ButtonPredefines Kind { get; set; }

        public bool Visible { get; set; }
    }
}
