// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class WkgrpLabelField : NumSchmField
    {
        public string Val { get; set; }
    }
}
