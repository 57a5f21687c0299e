// Stand-in for the PDM server's web-service data type: a content source (the provider that reads a file kind's properties).
namespace Autodesk.Connectivity.WebServices
{
    public class CtntSrc
    {
        public long Id { get; set; }
        public string DispName { get; set; }
        public string SysName { get; set; }
    }
}
