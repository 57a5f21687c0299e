// Stand-in for the PDM desktop client's change-order objects: a change order listed under a file it controls.
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderObjects
{
    public class FileLinkedChangeOrder : IExplorerObject
    {
        public FileLinkedChangeOrder(ChangeOrder changeOrder)
        {
            ChangeOrder = changeOrder;
        }

        public ChangeOrder ChangeOrder { get; private set; }

        public string Name
        {
            get { return ChangeOrder.Number; }
        }
    }
}
