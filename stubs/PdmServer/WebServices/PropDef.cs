// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class PropDef
    {
        public long Id { get; set; }
        public string SysName { get; set; }
        public string DispName { get; set; }
        public DataType Typ { get; set; }
        public object DfltVal { get; set; }
        public bool IsSys { get; set; }
        public bool IsAct { get; set; }
    }
}
