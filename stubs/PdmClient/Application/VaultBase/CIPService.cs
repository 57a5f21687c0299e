// Stand-in for the PDM desktop client's application base: usage recording.
namespace Connectivity.Application.VaultBase
{
    public class CIPService
    {
    }
}
