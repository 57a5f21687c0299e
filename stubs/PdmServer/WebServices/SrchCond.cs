// Stand-in for the PDM server's web-service data type.
namespace Autodesk.Connectivity.WebServices
{
    public class SrchCond
    {
        public long PropDefId { get; set; }
        public PropertySearchType PropTyp { get; set; }
        public string SrchTxt { get; set; }
        public long SrchOper { get; set; }
        public SearchRuleType SrchRule { get; set; }
    }
}
