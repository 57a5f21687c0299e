// Stand-in for the PDM desktop client's relationship grid: gathers relationships of given file versions.
namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public class RevisionRelationshipGatherer : FileRelationshipGatherer
    {
    }
}
