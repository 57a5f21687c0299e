// Stand-in for the PDM desktop client's item explorer part: an item revision as an explorer object.
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    public class ItemRevisionExplorerObject : IExplorerObject
    {
        public ItemRevisionExplorerObject(ItemRevision itemRevision)
        {
            ItemRevision = itemRevision;
        }

        public ItemRevision ItemRevision { get; private set; }

        public string Name
        {
            get { return ItemRevision.Number; }
        }

        public string Title
        {
            get { return ItemRevision.Title; }
        }

        public string State
        {
            get { return ItemRevision.LifecycleStateName; }
        }

        public static List<ItemRevisionExplorerObject> ToExplorer(List<ItemRevision> itemRevisions)
        {
            return itemRevisions.ConvertAll(itemRevision => new ItemRevisionExplorerObject(itemRevision));
        }
    }
}
