// Stand-in for the PDM desktop client's document explorer part: whether items and change orders are switched on for the server.
namespace Connectivity.Explorer.Document
{
    public class ItemCOUIEnablement
    {
        public bool COEnabled { get; set; }

        public bool ItemEnabled { get; set; }
    }
}
