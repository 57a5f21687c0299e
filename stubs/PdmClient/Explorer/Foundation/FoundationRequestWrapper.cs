// Stand-in for the PDM desktop client's foundation part: property cache of entities.
namespace Connectivity.Explorer.Foundation
{
    public static class FoundationRequestWrapper
    {
    }
}
