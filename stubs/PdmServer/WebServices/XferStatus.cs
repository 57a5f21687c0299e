// Stand-in for the PDM server's web-service data type: the outcome of an ownership transfer of one entity.
namespace Autodesk.Connectivity.WebServices
{
    public class XferStatus
    {
        public long EntId { get; set; }
        public bool IsSuccess { get; set; }
        public bool IsComplete { get; set; }
        public int ErrorCode { get; set; }
        public string ErrorParam { get; set; }
    }
}
