// Stand-in for the PDM desktop client's application base: the application base with sign-in and sign-out.
namespace Connectivity.Application.VaultBase
{
    public class VaultExplorerAppBase
    {
    }
}
