// Stand-in for the PDM desktop client's document commands: the state column.
namespace Connectivity.Explorer.DocumentPS
{
    public class ReadonlyLifecycleStateColumn : RelationshipGridColumn
    {
    }
}
