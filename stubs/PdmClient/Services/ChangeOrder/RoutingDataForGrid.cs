// Stand-in for the PDM desktop client's change-order services: a routing member as a grid row.
namespace Connectivity.Services.ChangeOrder
{
    public class RoutingDataForGrid
    {
    }
}
