// Stand-in for the PDM desktop client's application base: where a command was started from, for usage records.
namespace Connectivity.Application.VaultBase
{
    public enum CommandContext
    {
        Unknown
    }
}
