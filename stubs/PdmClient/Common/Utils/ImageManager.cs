// Stand-in for the PDM desktop client's common utilities: the icons of file types, blank placeholders keyed by extension.
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace Connectivity.Common.Utils
{
    public static class ImageManager
    {
        private static readonly Dictionary<string, Image> s_images = new Dictionary<string, Image>();

        public static Image FindExtensionImage(string imageSet, string fileName)
        {
            string key = imageSet + "|" + Path.GetExtension(fileName ?? string.Empty).ToLowerInvariant();
            Image image;
            if (!s_images.TryGetValue(key, out image))
            {
                image = new Bitmap(16, 16);
                s_images[key] = image;
            }
            return image;
        }
    }
}
