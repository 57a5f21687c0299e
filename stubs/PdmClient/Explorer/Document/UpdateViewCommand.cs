// Stand-in for the PDM desktop client's document explorer part: refreshes a file's visualization.
namespace Connectivity.Explorer.Document
{
    public class UpdateViewCommand
    {
    }
}
