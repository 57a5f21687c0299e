// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class PropCompFail
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
    }
}
