// Stand-in for the PDM server's web-service data type: the workgroup that owns an entity, and until when.
using System;

namespace Autodesk.Connectivity.WebServices
{
    public class EntOwn
    {
        public long EntId { get; set; }
        public long WkgrpId { get; set; }
        public DateTime ExpDate { get; set; }
        public bool IsExp { get; set; }
    }
}
