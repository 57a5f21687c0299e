// Stand-in for the PDM desktop client's application base: the application's image table.
namespace Connectivity.Application.VaultBase
{
    public static class VaultImages
    {
    }
}
