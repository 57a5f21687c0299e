using System.Drawing;
using System.Windows.Forms;
using stdole;

namespace dataStandard.InvAddIn.InventorHelpers
{
    /// <summary>
    /// Turns an icon into the picture type the program's buttons take.
    /// </summary>
    internal class PictureDispConverter : AxHost
    {
        private PictureDispConverter() : base(string.Empty)
        {
        }

        public static IPictureDisp ToIPictureDisp(Icon icon)
        {
            return (IPictureDisp)GetIPictureDispFromPicture(icon.ToBitmap());
        }
    }
}
