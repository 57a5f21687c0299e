// Stand-in for the PDM desktop client's item explorer part: the item data model; it keeps one revision object per item so marks on it stay.
using System;
using System.Collections.Generic;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    public class ItemDataMgr : IExplorerDataModel
    {
        private readonly Dictionary<long, ItemRevision> m_tipRevisions = new Dictionary<long, ItemRevision>();

        /// <summary>The item iteration the views are about.</summary>
        public long TargetItemIterationId { get; set; }

        public ItemRevision GetTipItemRevisionByMasterID(long itemMasterId)
        {
            ItemRevision itemRevision;
            if (!m_tipRevisions.TryGetValue(itemMasterId, out itemRevision))
            {
                itemRevision = ItemServices.Instance.GetTipItemRevision(ConnectionManager.Instance.Connection, itemMasterId, true);
                itemRevision.AddToCO = ItemRevision.AddToCOTypes.Referenced;
                m_tipRevisions[itemMasterId] = itemRevision;
            }
            return itemRevision;
        }

        /// <summary>The bill of materials below the revision: the revision first, then every item below it once.</summary>
        public BOMLinkAndRevisions GetAllBOMLinksAndRevisionsByDate(ItemRevision itemRevision, DateTime date, BOMLinkAndRevisions.BOMType bomType,
                                                                    BOMLinkAndRevisions.BOMViewEditOptions options, bool recursive, bool includeRoot)
        {
            List<ItemRevision> revisions = new List<ItemRevision>();
            ItemRevision root = GetTipItemRevisionByMasterID(itemRevision.MasterId);
            if (includeRoot)
            {
                revisions.Add(root);
            }
            foreach (long childMasterId in ItemServices.Instance.GetChildMasterIds(ConnectionManager.Instance.Connection, new List<long> { itemRevision.MasterId }, recursive))
            {
                revisions.Add(GetTipItemRevisionByMasterID(childMasterId));
            }
            return new BOMLinkAndRevisions(root, revisions);
        }

        public List<ItemRevision> GetChildren(ItemRevision itemRevision)
        {
            return ItemServices.Instance.GetChildMasterIds(ConnectionManager.Instance.Connection, new List<long> { itemRevision.MasterId }, false)
                                .ConvertAll(GetTipItemRevisionByMasterID);
        }

        /// <summary>The latest items whose bill of materials lists the item.</summary>
        public List<ItemRevision> GetParents(ItemRevision itemRevision)
        {
            return ItemServices.Instance.GetParentMasterIds(ConnectionManager.Instance.Connection, itemRevision.MasterId)
                                .ConvertAll(GetTipItemRevisionByMasterID);
        }
    }
}
