// Stand-in for a column of the grid suite's tree list; the WinForms tree shows one text per node.
namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string FieldName { get; set; }

        public string Caption { get; set; }
    }
}
