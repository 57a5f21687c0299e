/*
 * An explorer object tied to a change order through a settable id, exposing the record's iteration
 * and master ids as read-only values.
 */
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public interface ICOAssociatedRecord : IExplorerObject
    {
        long ChangeOrderID
        {
            get;
            set;
        }

        long RecordIterationId
        {
            get;
        }

        long RecordMasterId
        {
            get;
        }
    }
}
