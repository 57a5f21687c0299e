// Stand-in for the PDM desktop client's relationship grid: gathers the parents and children of files.
namespace Connectivity.Explorer.DocumentPS.ViewModel
{
    public class FileRelationshipGatherer
    {
    }
}
