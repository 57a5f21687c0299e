// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class BhvCfg
    {
        public string Name { get; set; }
        public Bhv[] BhvArray { get; set; }
    }
}
