// Stand-in for the PDM desktop client's explorer framework: an image of the image table with its key.
using System.Drawing;

namespace Connectivity.Explorer.Framework
{
    public class ImageInfo
    {
        public ImageInfo(string key, Image image)
        {
            Key = key;
            Image = image;
        }

        public string Key { get; private set; }

        public Image Image { get; private set; }
    }
}
