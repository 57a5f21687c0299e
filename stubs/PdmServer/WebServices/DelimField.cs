// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class DelimField : NumSchmField
    {
        public char DelimVal { get; set; }
    }
}
