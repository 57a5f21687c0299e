// Stand-in for the PDM desktop client's change-order objects: a change order as an explorer object.
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class ChangeOrderExplorerObject : IExplorerObject
    {
        public ChangeOrderExplorerObject(ChangeOrder changeOrder)
        {
            ChangeOrder = changeOrder;
        }

        public ChangeOrder ChangeOrder { get; private set; }

        /// <summary>Asks the host to read the properties again even when the change order looks unchanged.</summary>
        public bool ForceRefresh { get; set; }

        public string Name
        {
            get { return ChangeOrder.Number; }
        }

        public string Title
        {
            get { return ChangeOrder.Title; }
        }

        public string State
        {
            get { return ChangeOrder.StateDisplayName; }
        }
    }
}
