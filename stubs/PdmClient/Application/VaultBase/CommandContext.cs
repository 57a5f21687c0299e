// Stand-in for the PDM desktop client's application base: where a command was started.
namespace Connectivity.Application.VaultBase
{
    public enum CommandContext
    {
    }
}
