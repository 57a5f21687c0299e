// Stand-in for the PDM desktop client's document commands: a column of a relationship grid.
namespace Connectivity.Explorer.DocumentPS
{
    public class RelationshipGridColumn
    {
    }
}
