// Stand-in for the PDM desktop client's application base: the running application with its sign-in and sign-out events.
namespace Connectivity.Application.VaultBase
{
    public class ApplicationClass
    {
    }
}
