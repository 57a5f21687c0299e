// Stand-in for the PDM desktop client's application base: its image table; every image is a blank placeholder.
using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Application.VaultBase
{
    public static class VaultImages
    {
        public enum ImageIds16
        {
            COMMENT_APPROVED,
            COMMENT_NOT_APPROVED
        }

        private static readonly Dictionary<ImageIds16, Image> s_images = new Dictionary<ImageIds16, Image>();

        public static Image GetImage(ImageIds16 id)
        {
            Image image;
            if (!s_images.TryGetValue(id, out image))
            {
                image = new Bitmap(16, 16);
                s_images[id] = image;
            }
            return image;
        }
    }
}
