// Stand-in for the grid suite's combo box settings: the choices and whether text may be typed.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        private readonly ComboBoxItemCollection m_items = new ComboBoxItemCollection();

        public ComboBoxItemCollection Items
        {
            get { return m_items; }
        }

        public override BaseEdit CreateEditor()
        {
            return new ComboBoxEdit(this);
        }
    }
}
