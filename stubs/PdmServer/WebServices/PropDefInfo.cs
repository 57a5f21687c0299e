// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class PropDefInfo
    {
        public PropDef PropDef { get; set; }
        public EntClassCtntSrcPropCfg[] EntClassCtntSrcPropCfgArray { get; set; }
        public object[] ListValArray { get; set; }
        public PropConstr[] PropConstrArray { get; set; }
    }
}
