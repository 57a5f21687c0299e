// Stand-in for the grid suite's picture settings: a grid column with it shows its values as images.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPictureEdit : RepositoryItem
    {
    }
}
