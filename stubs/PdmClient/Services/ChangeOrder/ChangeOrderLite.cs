// Stand-in for the PDM desktop client's change-order services: the id and last change of a change order in a work list.
using System;

namespace Connectivity.Services.ChangeOrder
{
    public class ChangeOrderLite
    {
        public long Id { get; set; }

        public DateTime LastModDate { get; set; }
    }
}
