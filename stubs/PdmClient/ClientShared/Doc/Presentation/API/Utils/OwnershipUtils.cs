// Stand-in for the PDM desktop client's ownership helpers: related files for ownership transfer.
namespace Connectivity.ClientShared.Doc.Presentation.API.Utils
{
    public static class OwnershipUtils
    {
    }
}
