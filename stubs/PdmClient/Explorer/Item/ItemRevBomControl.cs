// Stand-in for the PDM desktop client's item explorer part: the bill of materials of the target item revision, with check boxes.
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    public class ItemRevBomControl : ItemRevTreeControl
    {
        public IContextMenuProvider ContextMenuProvider { get; set; }

        public bool CompareMode { get; set; }

        public object Context { get; set; }

        public bool DisplayStatus { get; set; }

        public bool EditError { get; set; }

        public bool IsDirty { get; set; }

        public bool IsReordered { get; set; }

        public bool IsRestoredOrder { get; set; }

        /// <summary>The revision whose bill the control is part of, when it shows a sub-bill; not the control's container.</summary>
        public new ItemRevision Parent { get; set; }

        public bool TipBomDisplayed { get; set; }

        public void UpdateDataSourceAfterChangeCheckType(IList<IExplorerObject> updatedExplorerObjects)
        {
            Synchronize();
        }

        public bool QueryItemUIObjectCheckState(IExplorerObject explorerObject)
        {
            return QueryCheckState(explorerObject);
        }

        public void ChangeItemUIObjectCheckState(IExplorerObject explorerObject, bool check)
        {
            ChangeCheckState(explorerObject, check);
        }

        /// <summary>The items of the bill of materials of the revision.</summary>
        protected override List<ItemRevision> Next(ItemRevision itemRevision)
        {
            return ExplorerDataModel.GetChildren(itemRevision);
        }
    }
}
