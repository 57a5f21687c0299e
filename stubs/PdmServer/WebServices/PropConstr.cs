// Stand-in for the PDM server's web-service data type: a constraint of a property, for one category or for all (CatId -1).
namespace Autodesk.Connectivity.WebServices
{
    public class PropConstr
    {
        public long CatId { get; set; }
        public PropConstrTyp PropConstrTyp { get; set; }
        public string Val { get; set; }
    }
}
