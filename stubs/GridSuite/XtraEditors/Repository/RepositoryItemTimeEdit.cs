// Stand-in for the grid suite's time editor settings (the time part of a date editor's calendar).
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit
    {
    }
}
