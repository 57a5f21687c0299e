// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class PredefListField : NumSchmField
    {
        public string DfltVal { get; set; }
        public CodeWord[] CodeArray { get; set; }
    }
}
