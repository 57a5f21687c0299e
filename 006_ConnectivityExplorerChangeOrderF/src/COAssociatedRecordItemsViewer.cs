/*
 * Gives the shared record viewer logic its item-specific parts. Each item iteration id of the
 * change order is resolved to a revision on the server, picked revision objects become item
 * records, and the search starts on item revisions. The factory leaves this viewer out when items
 * may not be added.
 */
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The "Item" choice of the records tab: the item revisions of the change order.
    /// </summary>
    internal class COAssociatedRecordItemsViewer : COAssociatedRecordTypeViewer
    {
        public override string Name
        {
            get { return Resource.Item; }
        }

        protected override CORecordsTabControl.RecordType RecordType
        {
            get { return CORecordsTabControl.RecordType.Item; }
        }

        protected override bool IsOwnRecord(ICOAssociatedRecord record)
        {
            return record is COAssociatedRecordItem;
        }

        protected override List<ICOAssociatedRecord> LoadRecords(ChangeOrder currentCO)
        {
            List<ICOAssociatedRecord> records = new List<ICOAssociatedRecord>();
            foreach (long iterationId in currentCO.ItemIterationIds)
            {
                // Makes one server call per iteration id. A null result is skipped, so an id that
                // no longer resolves drops out of the list.
                ItemRevision itemRev = ItemServices.Instance.GetItemRevisionByItemIterationId(ConnectionManager.Instance.Connection, iterationId);
                if (itemRev != null)
                {
                    records.Add(new COAssociatedRecordItem(itemRev, currentCO.Id));
                }
            }
            return records;
        }

        protected override ICOAssociatedRecord ToRecord(IExplorerObject selectedObject, long changeOrderId)
        {
            ItemRevisionExplorerObject itemObject = selectedObject as ItemRevisionExplorerObject;
            // Only item revision objects count. Any other object gives null and is skipped by
            // AddSelectedObjects.
            return itemObject == null ? null : new COAssociatedRecordItem(itemObject.ItemRevision, changeOrderId);
        }

        public override void SetInitialSearchProvider(AdvancedSearchForm searchForm)
        {
            searchForm.SearchObjectType = typeof(ItemRevisionExplorerObject);
        }
    }
}
