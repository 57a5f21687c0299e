// Stand-in for the PDM desktop client's item explorer part: where the target item revision is used, with check boxes.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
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

        /// <summary>The target revision and, below it, the items that use it, up to the top.</summary>
        protected override void Fill(TreeNodeCollection nodes)
        {
            ItemRevision target = ItemServices.Instance.GetItemRevisionByItemIterationId(
                Application.VaultBase.ConnectionManager.Instance.Connection, ExplorerDataModel.TargetItemIterationId);
            if (target != null)
            {
                AddTree(nodes, ExplorerDataModel.GetTipItemRevisionByMasterID(target.MasterId), ExplorerDataModel.GetParents, new List<long>());
            }
        }
    }
}
