// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class CustEnt
    {
        public long Id { get; set; }
        public long CustEntDefId { get; set; }
        public string Name { get; set; }
        public string Num { get; set; }
        public bool Locked { get; set; }
        public CatInfo Cat { get; set; }
    }
}
