// Stand-in for the PDM desktop client's common window helpers: font helpers.
using System.Drawing;

namespace Connectivity.Common.Windows
{
    public static class FontUtils
    {
        public static Font CreateDerivativeFont(Font font, FontStyle style)
        {
            return new Font(font, style);
        }
    }
}
