// Stand-in for the PDM desktop client's item explorer part: where the target item revision is used, with check boxes.
using System;
using System.Collections.Generic;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.Item
{
    public class ItemRevWhereUsedControl : ItemRevTreeControl
    {
        public DateTime CurrentlySelectedDate { get; set; }

        public BOMLinkAndRevisions.BOMType CurrentlySelectedType { get; set; }

        public bool EnableContextMenu { get; set; }

        public void UpdateDataSourceAfterChangeCheckType()
        {
            Synchronize();
        }

        public bool QueryItemRevExplorerObjectCheckState(IExplorerObject explorerObject)
        {
            return QueryCheckState(explorerObject);
        }

        public void ChangeItemRevExplorerObjectCheckState(IExplorerObject explorerObject, bool check)
        {
            ChangeCheckState(explorerObject, check);
        }

        /// <summary>The items that use the revision.</summary>
        protected override List<ItemRevision> Next(ItemRevision itemRevision)
        {
            return ExplorerDataModel.GetParents(itemRevision);
        }
    }
}
