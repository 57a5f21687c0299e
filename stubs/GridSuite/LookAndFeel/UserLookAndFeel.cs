// Stand-in for the grid suite's per-control drawing style; the WinForms controls keep their own look.
namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public UserLookAndFeel()
        {
            Style = LookAndFeelStyle.Skin;
            UseDefaultLookAndFeel = true;
        }

        public LookAndFeelStyle Style { get; set; }

        public bool UseDefaultLookAndFeel { get; set; }
    }
}
