// Stand-in for the PDM desktop client's document explorer part: a file version with its pinned flag.
namespace Connectivity.Explorer.Document
{
    public class FileVersionAndPin
    {
    }
}
