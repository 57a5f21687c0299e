// Stand-in for the grid suite's image editor settings: a grid cell with it shows its value as an image.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemImageEdit : RepositoryItemButtonEdit
    {
        public override BaseEdit CreateEditor()
        {
            return null;
        }
    }
}
