// Stand-in for the grid suite's appearance switches: which colours of an appearance apply.
namespace DevExpress.Utils
{
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }

        public bool UseForeColor { get; set; }

        public bool UseFont { get; set; }
    }
}
