// Stand-in for the PDM desktop client's explorer framework: a request to open an object by type and number.
namespace Connectivity.Explorer.Framework
{
    public class AutomationOperation
    {
    }
}
