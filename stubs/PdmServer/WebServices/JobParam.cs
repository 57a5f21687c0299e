// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class JobParam
    {
        public string Name { get; set; }
        public string Val { get; set; }
    }
}
