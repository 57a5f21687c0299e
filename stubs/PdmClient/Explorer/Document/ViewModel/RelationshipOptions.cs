// Stand-in for the PDM desktop client's document explorer part: how far and how a relationship grid shows relationships.
namespace Connectivity.Explorer.Document.ViewModel
{
    public enum RelationshipOptions
    {
        DependencyFirstLevelTreeView,
        DependencyAllLevelsTreeView
    }
}
