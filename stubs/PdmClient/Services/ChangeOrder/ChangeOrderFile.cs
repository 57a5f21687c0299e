// Stand-in for the PDM desktop client's change-order services: a change order found through one of its files.
namespace Connectivity.Services.ChangeOrder
{
    public class ChangeOrderFile
    {
        public ChangeOrderFile(ChangeOrder changeOrder, long fileMasterId)
        {
            ChangeOrder = changeOrder;
            FileMasterId = fileMasterId;
        }

        public ChangeOrder ChangeOrder { get; private set; }

        public long FileMasterId { get; private set; }
    }
}
