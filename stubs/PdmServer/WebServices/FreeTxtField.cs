// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class FreeTxtField : NumSchmField
    {
        public string DfltVal { get; set; }
        public int MinLen { get; set; }
        public int MaxLen { get; set; }
    }
}
