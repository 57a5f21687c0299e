// Stand-in for the PDM desktop client's document commands: features of a relationship grid.
namespace Connectivity.Explorer.DocumentPS
{
    public enum ERelationshipFeatures
    {
    }
}
