// Stand-in for the PDM desktop client's document commands: extra columns of a relationship grid.
namespace Connectivity.Explorer.DocumentPS
{
    public class RelationshipGridColumns
    {
    }
}
