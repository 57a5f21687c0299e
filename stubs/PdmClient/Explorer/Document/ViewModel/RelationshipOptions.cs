// Stand-in for the PDM desktop client's document explorer part: relationship levels and layouts.
namespace Connectivity.Explorer.Document.ViewModel
{
    public enum RelationshipOptions
    {
    }
}
