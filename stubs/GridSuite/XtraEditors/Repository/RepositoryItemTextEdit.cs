// Stand-in for the grid suite's text editor settings.
namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemTextEdit : RepositoryItem
    {
        public override BaseEdit CreateEditor()
        {
            return new TextEdit();
        }
    }
}
