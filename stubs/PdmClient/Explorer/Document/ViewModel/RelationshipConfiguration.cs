// Stand-in for the PDM desktop client's document explorer part: which relationships a relationship grid shows.
namespace Connectivity.Explorer.Document.ViewModel
{
    public class RelationshipConfiguration
    {
    }
}
