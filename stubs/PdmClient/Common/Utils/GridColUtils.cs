// Stand-in for the PDM desktop client's common utilities: grid column helpers.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;

namespace Connectivity.Common.Utils
{
    public static class GridColUtils
    {
        /// <summary>A column editor that shows true as the first image of the list, and false as nothing.</summary>
        public static RepositoryItem CreateCheckMarkRepository(ImageList images, GridControl gridControl)
        {
            RepositoryItemImageComboBox checkMark = new RepositoryItemImageComboBox();
            checkMark.SmallImages = images;
            checkMark.Items.Add(new ImageComboBoxItem(string.Empty, true, 0));
            checkMark.Items.Add(new ImageComboBoxItem(string.Empty, false, -1));
            return checkMark;
        }
    }
}
