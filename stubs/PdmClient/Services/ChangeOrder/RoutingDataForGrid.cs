// Stand-in for the PDM desktop client's change-order services: a routing member as a grid row, with the names of the roles; rows sort by user name and compare by user.
using System;
using System.Collections.Generic;

namespace Connectivity.Services.ChangeOrder
{
    public class RoutingDataForGrid : IComparable
    {
        public RoutingDataForGrid(string userName, long userId, List<RoutingRoleDataForGrid> roleData)
        {
            UserName = userName;
            UserId = userId;
            RoleData = roleData;
            updateRoleName();
        }

        public string UserName { get; set; }

        public long UserId { get; set; }

        public List<RoutingRoleDataForGrid> RoleData { get; set; }

        /// <summary>The role names in order, joined; as of the last updateRoleName.</summary>
        public string RoleNames { get; private set; }

        public void updateRoleName()
        {
            List<string> names = new List<string>();
            if (RoleData != null)
            {
                RoleData.Sort();
                foreach (RoutingRoleDataForGrid role in RoleData)
                {
                    names.Add(role.RoleName);
                }
            }
            RoleNames = string.Join(", ", names.ToArray());
        }

        public int CompareTo(object obj)
        {
            RoutingDataForGrid other = obj as RoutingDataForGrid;
            return other == null ? 1 : string.Compare(UserName, other.UserName, StringComparison.CurrentCulture);
        }

        public override bool Equals(object obj)
        {
            RoutingDataForGrid other = obj as RoutingDataForGrid;
            return other != null && other.UserId == UserId;
        }

        public override int GetHashCode()
        {
            return UserId.GetHashCode();
        }
    }
}
