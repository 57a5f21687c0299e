// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class ServerIdentities
    {
        public string DataServer { get; set; }
        public string FileServer { get; set; }
    }
}
