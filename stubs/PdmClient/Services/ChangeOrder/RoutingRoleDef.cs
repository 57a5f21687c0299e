// Stand-in for the PDM desktop client's change-order services: a role of a routing and whether users may be added to or removed from it.
namespace Connectivity.Services.ChangeOrder
{
    public class RoutingRoleDef
    {
        public long RoleId { get; set; }

        public string RoleName { get; set; }

        public bool EnableAdd { get; set; }

        public bool EnableDelete { get; set; }
    }
}
