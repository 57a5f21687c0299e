// Stand-in for the PDM desktop client's document explorer part: saved relationship options per dialog.
namespace Connectivity.Explorer.Document.ViewModel
{
    public static class RelationshipOptionsPreferences
    {
    }
}
