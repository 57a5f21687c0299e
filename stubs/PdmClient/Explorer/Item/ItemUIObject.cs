// Stand-in for the PDM desktop client's item explorer part: a row of a bill-of-materials or where-used view.
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    public class ItemUIObject : IExplorerObject
    {
        public ItemUIObject(ItemRevision itemRevision)
        {
            ItemRevision = new ItemRevisionExplorerObject(itemRevision);
        }

        public ItemRevisionExplorerObject ItemRevision { get; private set; }

        public string Name
        {
            get { return ItemRevision.Name; }
        }
    }
}
