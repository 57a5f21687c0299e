// Stand-in for the PDM desktop client's document commands: the revision column.
namespace Connectivity.Explorer.DocumentPS
{
    public class ReadonlyRevisionColumn : RelationshipGridColumn
    {
    }
}
