// Stand-in for the grid suite's settings of an editor with a drop-down part.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public RepositoryItemPopupBase()
        {
            ShowPopupCloseButton = true;
        }

        public bool ShowPopupCloseButton { get; set; }
    }
}
