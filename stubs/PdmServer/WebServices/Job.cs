// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class Job
    {
        public long Id { get; set; }
        public string Typ { get; set; }
        public string Descr { get; set; }
        public int Priority { get; set; }
        public JobParam[] ParamArray { get; set; }
    }
}
