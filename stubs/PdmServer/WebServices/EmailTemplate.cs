// Stand-in for the PDM server's web-service data type: the e-mail template of change orders.
namespace Autodesk.Connectivity.WebServices
{
    public class EmailTemplate
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public long[] COPropDefIdArray { get; set; }
        public long[] ItemPropDefIdArray { get; set; }
        public long[] FilePropDefIdArray { get; set; }
    }
}
