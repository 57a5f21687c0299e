// Stand-in for the PDM desktop client's request layer: an entity with its master id and name.
namespace Connectivity.Request.Foundation.Currency
{
    public interface IEntity
    {
        long EntityMasterId { get; }

        long EntityIterationId { get; }

        string EntityName { get; }
    }
}
