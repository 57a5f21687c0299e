using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace dataStandard.InvAddIn.InventorHelpers
{
    internal static class ThumbnailHelper
    {
        /// <summary>
        /// Centres the image on a white square as wide as its longer side.
        /// </summary>
        public static Image MakeSquare(Image image)
        {
            var side = Math.Max(image.Width, image.Height);
            var square = new Bitmap(side, side);
            using (var graphics = Graphics.FromImage(square))
            {
                graphics.Clear(Color.White);
                graphics.DrawImage(image, (side - image.Width) / 2, (side - image.Height) / 2, image.Width, image.Height);
            }
            return square;
        }

        /// <summary>
        /// Scales the image so its longer side is size; a smaller image is enlarged only when
        /// enlarge is set.
        /// </summary>
        public static Image ScaleImage(Image image, int size, bool enlarge)
        {
            var ratio = (double)size / Math.Max(image.Width, image.Height);
            if (ratio > 1 && !enlarge) ratio = 1;
            var scaled = new Bitmap(Math.Max(1, (int)(image.Width * ratio)), Math.Max(1, (int)(image.Height * ratio)));
            using (var graphics = Graphics.FromImage(scaled))
            {
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.DrawImage(image, 0, 0, scaled.Width, scaled.Height);
            }
            return scaled;
        }
    }
}
