// Stand-in for the PDM server's web-service enumeration: the search operators as numbered in SrchCond.SrchOper.
namespace Autodesk.Connectivity.WebServices
{
    public enum PropertySearchOperator
    {
        Contains = 1,
        DoesNotContain = 2,
        Equals = 3
    }
}
