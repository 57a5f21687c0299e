// Stand-in for the PDM desktop client's explorer framework: property data-type conversion.
namespace Connectivity.Explorer.Framework
{
    public static class FoundationRequestWrapper
    {
    }
}
