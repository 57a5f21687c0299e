// Stand-in for the PDM desktop client's item services: item calls on the connection's server.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Connectivity.Services.Item
{
    public class ItemServices
    {
        private const string RestrictOption = "Item.RestrictLifecycleChange";
        private static readonly ItemServices s_instance = new ItemServices();
        private readonly ItemServiceCache m_cache = new ItemServiceCache();

        public static ItemServices Instance
        {
            get { return s_instance; }
        }

        public ItemServiceCache Cache
        {
            get { return m_cache; }
        }

        public ItemRevision GetItemRevisionByItemIterationId(Connection connection, long itemIterationId)
        {
            var store = connection.WebServiceManager.Store;
            var item = store.Items.FirstOrDefault(i => i.Id == itemIterationId);
            return item == null ? null : new ItemRevision(store, item);
        }

        /// <summary>The latest iteration of the item master.</summary>
        public ItemRevision GetTipItemRevision(Connection connection, long itemMasterId, bool includeUnreleased)
        {
            var store = connection.WebServiceManager.Store;
            return new ItemRevision(store, connection.WebServiceManager.ItemService.GetLatestItemByItemMasterId(itemMasterId));
        }

        /// <summary>The latest items that stand for any version of the file.</summary>
        public List<ItemRevision> GetItemRevisionsByFileId(Connection connection, long fileVersionId)
        {
            return ItemsLinkedTo(connection, fileVersionId, i => i.FileIds);
        }

        /// <summary>The latest items that have any version of the file attached.</summary>
        public List<ItemRevision> GetItemRevisionsByAttachmentId(Connection connection, long fileVersionId)
        {
            return ItemsLinkedTo(connection, fileVersionId, i => i.AttachmentIds);
        }

        public List<long> GetChildMasterIds(Connection connection, List<long> itemMasterIds, bool recursive)
        {
            var service = connection.WebServiceManager.ItemService;
            var result = new List<long>();
            var pending = new Queue<long>(itemMasterIds);
            while (pending.Count > 0)
            {
                foreach (long child in service.GetLatestItemByItemMasterId(pending.Dequeue()).ChildMasterIds ?? new long[0])
                {
                    if (!result.Contains(child))
                    {
                        result.Add(child);
                        if (recursive)
                        {
                            pending.Enqueue(child);
                        }
                    }
                }
            }
            return result;
        }

        public List<long> GetParentMasterIds(Connection connection, long itemMasterId)
        {
            return connection.WebServiceManager.Store.Items.GroupBy(i => i.MasterId).Select(g => g.OrderBy(i => i.Id).Last())
                             .Where(i => (i.ChildMasterIds ?? new long[0]).Contains(itemMasterId)).Select(i => i.MasterId).ToList();
        }

        public bool IsReleased(Connection connection, long itemMasterId)
        {
            return connection.WebServiceManager.ItemService.GetLatestItemByItemMasterId(itemMasterId).LfCycStateName == "Released";
        }

        public RestrictLifecycleChange GetRestrictLifeCycleStateChangeToChangeOrder(Connection connection)
        {
            object value;
            return connection.WebServiceManager.Store.Options.TryGetValue(RestrictOption, out value) ? (RestrictLifecycleChange)value : RestrictLifecycleChange.Unrestricted;
        }

        public void SetRestrictLifeCycleStateChangeToChangeOrder(Connection connection, RestrictLifecycleChange restrict)
        {
            connection.WebServiceManager.Store.Options[RestrictOption] = restrict;
        }

        private static List<ItemRevision> ItemsLinkedTo(Connection connection, long fileVersionId, System.Func<Autodesk.Connectivity.WebServices.Item, long[]> links)
        {
            var store = connection.WebServiceManager.Store;
            long masterId = store.GetFile(fileVersionId).MasterId;
            return store.Items.GroupBy(i => i.MasterId).Select(g => g.OrderBy(i => i.Id).Last())
                        .Where(i => (links(i) ?? new long[0]).Any(id => store.GetFile(id).MasterId == masterId))
                        .Select(i => new ItemRevision(store, i)).ToList();
        }
    }
}
