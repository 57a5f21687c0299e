// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class Folder
    {
        public long Id { get; set; }
        public long ParId { get; set; }
        public string Name { get; set; }
        public string FullName { get; set; }
        public bool IsLib { get; set; }
        public bool Cloaked { get; set; }
        public bool Locked { get; set; }
        public CatInfo Cat { get; set; }
    }
}
