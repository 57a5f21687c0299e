// Stand-in for the PDM desktop client's request layer: reasons an entity cannot be used.
namespace Connectivity.Request.Foundation.Shared
{
    public class EntityRestrictionManager
    {
    }
}
