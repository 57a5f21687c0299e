// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class CodeWord
    {
        public string Code { get; set; }
        public string Descr { get; set; }
    }
}
