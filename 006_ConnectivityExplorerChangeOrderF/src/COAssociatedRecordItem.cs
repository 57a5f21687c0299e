/*
 * Wraps one item revision as a change-order record and exposes its iteration id, master id and
 * number through the record interface. The revision is fixed at construction, while the change
 * order id can be reassigned.
 */
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// A row of the records tab: an item revision associated with a change order.
    /// </summary>
    public class COAssociatedRecordItem : ICOAssociatedRecord
    {
        private readonly ItemRevision m_itemRev;

        public COAssociatedRecordItem(ItemRevision itemRev, long changeOrderId)
        {
            m_itemRev = itemRev;
            ChangeOrderID = changeOrderId;
        }

        public ItemRevision CurrentItemRev
        {
            get { return m_itemRev; }
        }

        public long ChangeOrderID { get; set; }

        public long RecordIterationId
        {
            get { return m_itemRev.IterationID; }
        }

        public long RecordMasterId
        {
            get { return m_itemRev.MasterID; }
        }

        /// <summary>
        /// The item number serves as the row's name.
        /// </summary>
        public string Name
        {
            get { return m_itemRev.Number; }
        }
    }
}
