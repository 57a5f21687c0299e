// Stand-in for the PDM server's item service over the store.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class ItemService : WebServiceBase
    {
        public Item GetLatestItemByItemMasterId(long itemMasterId)
        {
            return Store.Items.Where(i => i.MasterId == itemMasterId).OrderBy(i => i.Id).LastOrDefault()
                   ?? throw PdmServer.Store.PdmStore.Fault("Item master " + itemMasterId + " does not exist");
        }
    }
}
