// Stand-in for the PDM desktop client's change-order objects: the explorer type of change orders, which tracks whether the signed-in user has reviewed each.
using System.Collections.Generic;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class ChangeOrderObjectType
    {
        private readonly Dictionary<long, System.DateTime> m_reviewed = new Dictionary<long, System.DateTime>();

        /// <summary>Notes that the user has seen the change order as it is now.</summary>
        public void UpdateReviewStatus(ChangeOrder changeOrder)
        {
            m_reviewed[changeOrder.Id] = changeOrder.LastModDate;
        }

        /// <summary>Whether the change order changed since the user last saw it.</summary>
        public bool IsUnreviewed(ChangeOrder changeOrder)
        {
            System.DateTime seen;
            return !m_reviewed.TryGetValue(changeOrder.Id, out seen) || seen < changeOrder.LastModDate;
        }
    }
}
