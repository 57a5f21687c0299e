// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class CtntSrcPropDef
    {
        public long CtntSrcId { get; set; }
        public string Moniker { get; set; }
    }
}
