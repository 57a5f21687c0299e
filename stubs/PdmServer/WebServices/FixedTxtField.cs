// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class FixedTxtField : NumSchmField
    {
        public string FixedTxtVal { get; set; }
    }
}
