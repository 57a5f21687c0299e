// Stand-in for the PDM server's web-service enumeration.
namespace Autodesk.Connectivity.WebServices
{
    public enum SearchRuleType
    {
        May,
        Must,
        MustNot
    }
}
