// Stand-in for the PDM desktop client's explorer framework: runs automation operations by navigating the explorer to the object.
using System.Linq;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.Framework
{
    public static class AutomationOperations
    {
        /// <summary>Goes to the change order with the operation's number; false when there is none.</summary>
        public static bool Execute(AutomationOperation operation)
        {
            if (operation.ObjectType != "ECO")
            {
                return false;
            }
            ChangeOrder saved = COServices.StoreOf(ConnectionManager.Instance.Connection).ChangeOrders.FirstOrDefault(c => c.Number == operation.ObjectID);
            if (saved == null)
            {
                return false;
            }
            FrameworkUtils.GoToUrlObject(new ChangeOrderExplorerObject(ChangeOrderMgr.Instance.GetChangeOrderById(saved.Id, true)));
            return true;
        }
    }
}
