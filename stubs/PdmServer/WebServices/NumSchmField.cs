// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class NumSchmField
    {
        public string Name { get; set; }
        public FieldType FieldTyp { get; set; }
    }
}
