// Stand-in for the PDM desktop client's explorer framework: runs automation operations.
namespace Connectivity.Explorer.Framework
{
    public static class AutomationOperations
    {
    }
}
