// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class CatInfo
    {
        public long CatId { get; set; }
        public string CatName { get; set; }
    }
}
