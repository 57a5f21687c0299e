// Stand-in for the PDM desktop client's item explorer part: base of item commands.
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.Item
{
    public abstract class ItemRevCommandBase : ExplorerCommand
    {
        /// <summary>Items may be edited when the server has items switched on and a selection to edit.</summary>
        public static bool EditAllowedFromCurrentContext(ExplorerCommandContext context)
        {
            return ItemCOUIEnablementCache.Instance.ItemEnabled && context.CurrentSelectionSet != null && context.CurrentSelectionSet.Objects.Count > 0;
        }
    }
}
