// Stand-in for the PDM desktop client's change-order services: the roles of one user, as sent to the server.
namespace Connectivity.Services.ChangeOrder
{
    public class RoutingRoleMap
    {
        public long UserId { get; set; }

        public long[] RoleIds { get; set; }
    }
}
