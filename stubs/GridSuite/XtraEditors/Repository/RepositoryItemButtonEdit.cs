// Stand-in for the grid suite's settings of an editor with buttons beside its text.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        private readonly EditorButtonCollection m_buttons = new EditorButtonCollection();

        public EditorButtonCollection Buttons
        {
            get { return m_buttons; }
        }

        public TextEditStyles TextEditStyle { get; set; }
    }
}
