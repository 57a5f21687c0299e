// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class CustEntDef
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string DispName { get; set; }
        public string DispNamePlural { get; set; }
    }
}
