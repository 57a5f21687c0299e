// Stand-in for the grid suite's list of the choices of a combo box editor.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls
{
    public class ComboBoxItemCollection : Collection<object>
    {
    }
}
