// Stand-in for the PDM desktop client's change-order services: one user of a routing with the ids of the roles the user takes.
namespace Connectivity.Services.ChangeOrder
{
    public class RoutingMember
    {
        public long UserId { get; set; }

        public string UserName { get; set; }

        public long[] RoleIds { get; set; }
    }
}
