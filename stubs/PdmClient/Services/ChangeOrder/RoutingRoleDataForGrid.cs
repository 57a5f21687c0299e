// Stand-in for the PDM desktop client's change-order services: a routing role as a grid row; rows sort and compare by role name.
using System;

namespace Connectivity.Services.ChangeOrder
{
    public class RoutingRoleDataForGrid : IComparable
    {
        public RoutingRoleDataForGrid(string roleName, long roleId, bool addable, bool removable)
        {
            RoleName = roleName;
            RoleId = roleId;
            Addable = addable;
            Removable = removable;
        }

        public string RoleName { get; set; }

        public long RoleId { get; set; }

        public bool Addable { get; set; }

        public bool Removable { get; set; }

        public int CompareTo(object obj)
        {
            RoutingRoleDataForGrid other = obj as RoutingRoleDataForGrid;
            return other == null ? 1 : string.Compare(RoleName, other.RoleName, StringComparison.CurrentCulture);
        }

        public override bool Equals(object obj)
        {
            RoutingRoleDataForGrid other = obj as RoutingRoleDataForGrid;
            return other != null && other.RoleId == RoleId;
        }

        public override int GetHashCode()
        {
            return RoleId.GetHashCode();
        }

        public override string ToString()
        {
            return RoleName;
        }
    }
}
