using System.Drawing;
using System.Windows.Forms;
using stdole;

namespace dataStandard.InvAddIn.InventorHelpers
{
    /// <summary>
    /// Turns the program's thumbnail picture into an image.
    /// </summary>
    internal class ThumbnailExtractor : AxHost
    {
        private ThumbnailExtractor() : base(string.Empty)
        {
        }

        public static Image GetPictureFromIPicture(IPictureDisp picture)
        {
            return AxHost.GetPictureFromIPicture(picture);
        }
    }
}
