// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class AutogenField : NumSchmField
    {
        public int Len { get; set; }
        public long From { get; set; }
        public long To { get; set; }
    }
}
