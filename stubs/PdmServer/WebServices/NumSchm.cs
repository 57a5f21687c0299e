// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class NumSchm
    {
        public long SchmID { get; set; }
        public string Name { get; set; }
        public string SysName { get; set; }
        public bool IsAct { get; set; }
        public NumSchmField[] FieldArray { get; set; }
    }
}
