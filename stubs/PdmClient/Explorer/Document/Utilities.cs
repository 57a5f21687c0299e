// Stand-in for the PDM desktop client's document explorer part: file-list helpers.
namespace Connectivity.Explorer.Document
{
    public static class Utilities
    {
    }
}
