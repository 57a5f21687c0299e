// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class Item
    {
        public long Id { get; set; }
        public long MasterId { get; set; }
        public string ItemNum { get; set; }
        public string Title { get; set; }
    }
}
