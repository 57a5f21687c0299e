// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class CatCfg
    {
        public Cat Cat { get; set; }
        public BhvCfg[] BhvCfgArray { get; set; }
    }
}
