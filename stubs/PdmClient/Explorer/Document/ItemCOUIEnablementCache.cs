// Stand-in for the PDM desktop client's document explorer part: whether items and change orders are switched on.
namespace Connectivity.Explorer.Document
{
    public class ItemCOUIEnablementCache
    {
    }
}
