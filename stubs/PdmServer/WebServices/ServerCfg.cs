// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class ServerCfg
    {
        public CtntSrc[] CtntSrcArray { get; set; }
    }
}
