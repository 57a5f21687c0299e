// Stand-in for the grid suite's record navigator of a grid; the designer sets it, the grid does not show it.
using System.Windows.Forms;

namespace DevExpress.XtraGrid
{
    public class GridControlNavigator
    {
        public GridControlNavigator()
        {
            Name = string.Empty;
            Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        }

        public string Name { get; set; }

        public AnchorStyles Anchor { get; set; }

        public bool Enabled { get; set; }

        public ImeMode ImeMode { get; set; }
    }
}
