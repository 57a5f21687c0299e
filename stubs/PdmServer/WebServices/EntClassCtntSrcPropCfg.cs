// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class EntClassCtntSrcPropCfg
    {
        public string EntClassId { get; set; }
        public CtntSrcPropDef[] CtntSrcPropDefArray { get; set; }
        public MappingDirection[] MapDirectionArray { get; set; }
    }
}
