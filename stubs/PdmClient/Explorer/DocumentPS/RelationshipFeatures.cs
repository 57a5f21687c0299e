// Stand-in for the PDM desktop client's document commands: the features a relationship grid offers.
namespace Connectivity.Explorer.DocumentPS
{
    public class RelationshipFeatures
    {
        public RelationshipFeatures(ERelationshipFeatures features)
        {
            Features = features;
        }

        public ERelationshipFeatures Features { get; private set; }

    }
}
