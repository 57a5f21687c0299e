// Stand-in for the PDM desktop client's shared document API: a parent-child link between two entities.
namespace Connectivity.ClientShared.Doc.API
{
    public class EntityRelationship
    {
    }
}
