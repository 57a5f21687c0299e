// Stand-in for the PDM desktop client's change-order objects: the explorer type of change orders; it shows no unread marks, so a review is not recorded.
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class ChangeOrderObjectType
    {
        /// <summary>Notes that the user has seen the change order as it is now.</summary>
        public void UpdateReviewStatus(ChangeOrder changeOrder)
        {
        }
    }
}
