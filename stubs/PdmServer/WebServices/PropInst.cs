// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class PropInst
    {
        public long EntityId { get; set; }
        public long PropDefId { get; set; }
        public object Val { get; set; }
        public DataType ValTyp { get; set; }
    }
}
