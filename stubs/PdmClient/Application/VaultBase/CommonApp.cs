// Stand-in for the PDM desktop client's application base: the application shell: main window and product name.
namespace Connectivity.Application.VaultBase
{
    public class CommonApp
    {
    }
}
