// Stand-in for the PDM desktop client's change-order services: the members of a routing and the role definitions.
using System.Collections.Generic;

namespace Connectivity.Services.ChangeOrder
{
    public class RoutingMembers
    {
        public List<RoutingMember> Members { get; set; }

        public List<RoutingRoleDef> RoleDefs { get; set; }
    }
}
