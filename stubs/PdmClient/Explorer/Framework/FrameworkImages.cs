// Stand-in for the PDM desktop client's explorer framework: the image table; every image is a blank placeholder.
using System.Collections.Generic;
using System.Drawing;

namespace Connectivity.Explorer.Framework
{
    public static class FrameworkImages
    {
        public enum ImageIds16
        {
            CAN_ASSIGN_OWNERSHIP,
            CO,
            Documentation,
            FILE_NEW_VERSION_16X,
            ImageId16_Warning,
            Information,
            Item,
            Message,
            Msgreply,
            Routing_16,
            ShortCutFile,
            USER,
            Visualization,
            WARNING_16,
            Warning
        }

        public enum ImageIds32
        {
            FourBlades
        }

        private static readonly Dictionary<string, Image> s_images = new Dictionary<string, Image>();

        public static Image GetImage(ImageIds16 id)
        {
            return GetBlank(id.ToString(), 16);
        }

        public static Image GetImage(ImageIds32 id)
        {
            return GetBlank(id.ToString(), 32);
        }

        public static ImageInfo GetImageInfo(ImageIds16 id)
        {
            return new ImageInfo(id.ToString(), GetImage(id));
        }

        private static Image GetBlank(string key, int size)
        {
            Image image;
            if (!s_images.TryGetValue(key, out image))
            {
                image = new Bitmap(size, size);
                s_images[key] = image;
            }
            return image;
        }
    }
}
