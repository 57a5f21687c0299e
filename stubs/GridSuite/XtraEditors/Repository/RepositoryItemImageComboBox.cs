// Stand-in for the grid suite's image combo box settings: a grid column with it shows each value
// as the image of the item that holds that value.
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageComboBox : RepositoryItemButtonEdit
    {
        private readonly ImageComboBoxItemCollection m_items = new ImageComboBoxItemCollection();

        public ImageComboBoxItemCollection Items
        {
            get { return m_items; }
        }

        public ImageList SmallImages { get; set; }

        /// <summary>The image shown for a value: that of the item holding it, or null.</summary>
        public Image GetImage(object value)
        {
            ImageComboBoxItem item = m_items.GetItem(value);
            if (item == null || SmallImages == null || item.ImageIndex < 0 || item.ImageIndex >= SmallImages.Images.Count)
            {
                return null;
            }
            return SmallImages.Images[item.ImageIndex];
        }

        public override BaseEdit CreateEditor()
        {
            return null;
        }
    }
}
