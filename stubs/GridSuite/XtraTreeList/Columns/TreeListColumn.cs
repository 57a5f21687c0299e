// Stand-in for a column of the grid suite's tree list: the comment controls import its namespace and use no member.
namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
    }
}
