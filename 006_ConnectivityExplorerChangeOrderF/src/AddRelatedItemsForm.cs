/*
 * Lets the user pick item revisions related to a root revision, using a bill-of-materials tab and
 * a where-used tab, and returns the ones flagged Add. The public constructor loads the root's
 * engineering BOM as of now. It flags revisions already on the change order and marks the root,
 * then defers setting up each tab control to that control's Load event, where it gets the shared
 * ItemDataMgr and the mode. While open, the form is registered with the application's active
 * control manager. It routes selection, customizer, command and check-state requests to the BOM
 * control when tab 0 is selected and to the where-used control otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using System.Collections;
using Connectivity.Explorer.Admin;
using System.Linq;
using Connectivity.Services.ChangeOrder;
using System.ComponentModel;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class AddRelatedItemsForm : ExplorerDialog, IContextMenuProvider, AddRelatedItemsUtils.IAddRelatedItemsActiveControl, ActiveControlObject
    {
        ChangeOrder m_changeOrder;
        ItemRevision m_itemRevision;
        ItemDataMgr m_itemDataMgr;
        /// <summary>
        /// Default mode, used only until the public constructor replaces it with the caller's mode.
        /// </summary>
        Item.ComponentMode m_mode = Item.ComponentMode.AllSubstitutes | Item.ComponentMode.Alternates;

        /// <summary>
        /// Chained by the public constructor; registering with the active control manager is
        /// skipped at design time, and the registration is undone in
        /// AddRelatedItemsForm_FormClosed.
        /// </summary>
        AddRelatedItemsForm()
            : base()
        {
            InitializeComponent();
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                ExplorerApp.Application.ActiveControlManager.AddControl(this);
            }
            // The form acts as the BOM control's context menu provider, and GetContextMenu below
            // returns null.
            m_itemRevBomControl.ContextMenuProvider = this;
            m_toolTip.SetToolTip(m_autoAddButton, Resource.IDS_ADD_ALL_RELATED_BUTTON);
            this.FormClosed += AddRelatedItemsForm_FormClosed;
        }

        public AddRelatedItemsForm(ChangeOrder co, ItemRevision ir, Item.ComponentMode mode, ItemDataMgr itemDataMgr)
            : this()
        {
            m_changeOrder = co;
            m_itemRevision = ir;
            m_mode = mode;
            m_itemDataMgr = itemDataMgr;
            // Loads the editable engineering BOM of the root revision as of the current time.
            BOMLinkAndRevisions bOMLinkAndRevisions = m_itemDataMgr.GetAllBOMLinksAndRevisionsByDate(ir, DateTime.Now, BOMLinkAndRevisions.BOMType.Engineering, BOMLinkAndRevisions.BOMViewEditOptions.AllowEdit, true, true);
            var itemRevisions = bOMLinkAndRevisions.GetItemRevisions();

            // A revision not controlled by a change order but whose iteration is listed on this
            // one starts as Add. The revision matching the root's iteration replaces
            // m_itemRevision and is marked Root, and because that assignment comes second, a root
            // that is also listed ends as Root.
            foreach (var item in itemRevisions)
            {
                if (!item.ControlledByChangeOrder && co.ItemIterationIds.Contains(item.IterationID))
                    item.AddToCO = ItemRevision.AddToCOTypes.Add;
                if (m_itemRevision.IterationID == item.IterationID)
                {
                    m_itemRevision = item;
                    item.AddToCO = ItemRevision.AddToCOTypes.Root;
                }
            }

            // Each control is configured only when its own Load event fires, not here.
            m_itemRevBomControl.Load += new EventHandler(this.m_itemRevBomControl_Load);
            m_itemRevWhereUsedControl.Load += new EventHandler(this.m_itemRevWhereUsedControl_Load);
        }

        void m_itemRevWhereUsedControl_Load(object sender, EventArgs e)
        {
            m_itemRevWhereUsedControl.ExplorerDataModel = m_itemDataMgr;
            m_itemRevWhereUsedControl.CurrentlySelectedType = BOMLinkAndRevisions.BOMType.Engineering;
            m_itemRevWhereUsedControl.CurrentlySelectedDate = DateTime.Now;
            m_itemRevWhereUsedControl.Mode = m_mode;
            m_itemRevWhereUsedControl.Repopulate(true);
        }

        void m_itemRevBomControl_Load(object sender, EventArgs e)
        {
            m_itemRevBomControl.ExplorerDataModel = m_itemDataMgr;
            m_itemRevBomControl.Mode = m_mode;
            // The target iteration on the shared data manager is set before Repopulate runs on the
            // next line.
            m_itemDataMgr.TargetItemIterationId = m_itemRevision.EntityIterationId;             
            m_itemRevBomControl.Repopulate(true);
        }

        /// <summary>
        /// Setting the mode updates only the BOM control; the where-used control takes m_mode once,
        /// in its Load handler.
        /// </summary>
        Item.ComponentMode Mode
        {
            set
            {
                m_mode = value;
                m_itemRevBomControl.Mode = m_mode;
            }

            get
            {
                return m_mode;
            }
        }

        /// <summary>
        /// A null list from either control counts as empty. Union drops entries equal under the
        /// default comparer, so a revision present in both tabs appears once when they compare
        /// equal. Only Add entries are returned, which leaves out the Root entry.
        /// </summary>
        public List<ItemRevision> GetAddedItemRevisions()
        {
            var bomRevisions = m_itemRevBomControl.GetFullItemRevisionList() ?? Enumerable.Empty<ItemRevision>();
            var whereUsedRevisions = m_itemRevWhereUsedControl.GetFullItemRevisionList() ?? Enumerable.Empty<ItemRevision>();
            return bomRevisions.Union(whereUsedRevisions).Where(ir => ir.AddToCO == ItemRevision.AddToCOTypes.Add).ToList();
        }

        void m_okButtonClick(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Does nothing unless both the change order and the root revision are set. It asks the
        /// change-order service for unreleased child master IDs of the root under this change
        /// order. Each tip revision found that is currently Referenced becomes Add; missing
        /// revisions and other flags are left as they are.
        /// </summary>
        void m_autoAddButton_Click(object sender, EventArgs e)
        {
            if (m_changeOrder == null || m_itemRevision == null)
            {
                return;
            }
            List<long> masterIds = new List<long>();
            masterIds.Add(m_itemRevision.MasterId);
            List<long> Ids = COServices.Instance.GetUnreleasedChildMasterIDsByItemMasterIDs(Application.VaultBase.ConnectionManager.Instance.Connection, m_changeOrder.Id, masterIds, true);
            foreach (var id in Ids)
            {
                var ir = m_itemDataMgr.GetTipItemRevisionByMasterID(id);
                if (ir != null && ir.AddToCO == ItemRevision.AddToCOTypes.Referenced)
                {
                    ir.AddToCO = ItemRevision.AddToCOTypes.Add;
                }
            }
            // Only the selected tab is refreshed to show the new flags: the BOM control is
            // synchronized, the where-used control is repopulated.
            if (m_tabControl.SelectedIndex == 0)
            {
                m_itemRevBomControl.Synchronize();
            }
            else if (m_tabControl.SelectedIndex == 1)
            {
                m_itemRevWhereUsedControl.Populate();
            }
        }

        /// <summary>
        /// The auto-add button is visible only while the BOM tab is selected.
        /// </summary>
        void m_tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_tabControl.SelectedIndex == 0)
            {
                m_autoAddButton.Visible = true;
            }
            else if (m_tabControl.SelectedIndex == 1)
            {
                m_autoAddButton.Visible = false;
            }
        }

        void m_helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// Balances the AddControl call in the private constructor.
        /// </summary>
        void AddRelatedItemsForm_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            Connectivity.Explorer.Framework.ExplorerApp.Application.ActiveControlManager.RemoveControl(this);
        }

        #region IContextMenuProvider Members

        public DevExpress.XtraBars.PopupMenu GetContextMenu()
        {
            return null;
        }

        #endregion

        public ICustomizer Customizer 
        { 
            get 
            {
                if (m_tabControl.SelectedIndex == 0) 
                {
                    return m_itemRevBomControl.Customizer;                    
                }
                return m_itemRevWhereUsedControl.Customizer;
            } 
        }

        public Control Control 
        {
            get { return this; }
        }

        public ExplorerSelectionSet SelectionSet 
        { 
            get 
            {
                if (m_tabControl.SelectedIndex == 0)
                {
                    // The cast picks the BOM control's IExplorerControl implementation of
                    // SelectionSet.
                    return ((IExplorerControl)m_itemRevBomControl).SelectionSet;
                }
                return m_itemRevWhereUsedControl.SelectionSet;
            } 
        }

        public CommandProviderSet CommandProviders 
        {
            get
            {
                if (m_tabControl.SelectedIndex == 0)
                {
                    return m_itemRevBomControl.CommandProviders;
                }
                return m_itemRevWhereUsedControl.CommandProviders;
            }
        }

        public void UpdateDataSourceAfterChangeCheckType(IList<IExplorerObject> updatedExplorerObjects) 
        {
            if (m_tabControl.SelectedIndex == 0)
            {
                m_itemRevBomControl.UpdateDataSourceAfterChangeCheckType(updatedExplorerObjects); 
            }
            else
            {
                // The where-used control's version takes no list, so updatedExplorerObjects is
                // used only on the BOM tab.
                m_itemRevWhereUsedControl.UpdateDataSourceAfterChangeCheckType();
            }
        }

        public IList GetSelectedTreeListNodes() 
        {
            if (m_tabControl.SelectedIndex == 0)
            {
                return m_itemRevBomControl.GetSelectedTreeListNodes();
            }
            return m_itemRevWhereUsedControl.GetSelectedTreeListNodes(); 
        }

        public AddRelatedItemsUtils.QueryExplorerObjectCheckStateDelegate QueryExplorerObjectCheckState
        {
            get
            {
                if (m_tabControl.SelectedIndex == 0)
                {
                    // Returns a delegate bound to whichever control is current when the property
                    // is read; a delegate fetched before a tab switch still targets the earlier
                    // tab's control.
                    return m_itemRevBomControl.QueryItemUIObjectCheckState;
                }
                return m_itemRevWhereUsedControl.QueryItemRevExplorerObjectCheckState;
            }
        } 
                  
        public AddRelatedItemsUtils.ChangeExplorerObjectCheckStateDelegate ChangeExplorerObjectCheckState 
        {
            get
            {
                if (m_tabControl.SelectedIndex == 0)
                {
                    return m_itemRevBomControl.ChangeItemUIObjectCheckState;
                }
                return m_itemRevWhereUsedControl.ChangeItemRevExplorerObjectCheckState;
            }
        }        

        private System.ComponentModel.IContainer components = null;
        private TabControl m_tabControl;
        private TabPage m_bomTab;
        private TabPage m_whereUsedTab;
        private Button m_okButton;
        private Button m_cancelButton;
        private Button m_helpButton;
        private ItemRevBomControl m_itemRevBomControl;
        private ItemRevWhereUsedControl m_itemRevWhereUsedControl;
        private Button m_autoAddButton;
        private ToolTip m_toolTip;

        /// <summary>
        /// Disposes the designer's component container, which owns m_toolTip.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
