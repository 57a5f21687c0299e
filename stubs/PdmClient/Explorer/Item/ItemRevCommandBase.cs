// Stand-in for the PDM desktop client's item explorer part: base of item commands.
namespace Connectivity.Explorer.Item
{
    public class ItemRevCommandBase
    {
    }
}
