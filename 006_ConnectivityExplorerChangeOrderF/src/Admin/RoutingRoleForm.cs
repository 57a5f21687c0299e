/*
 * Edits the routing roles of one or more members. The left grid lists the available roles, the
 * right grid the roles currently held, and Add and Remove move selected roles between them. The
 * constructor sorts both lists and snapshots the current roles. Add and Remove change the caller's
 * current-roles list in place, and any close other than OK restores it from the snapshot. ConfigUI
 * recomputes Add and Remove after each selection or focus change, while SetOKButtonState keeps OK
 * disabled whenever no role is held.
 */
namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;

    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Grid;
    using Connectivity.Explorer.Framework;
    
    /// <summary>
    /// Summary description for RoutingRoleForm.
    /// </summary>
    public class RoutingRoleForm : ExplorerDialog
    {
        #region Controls
        private DevExpress.XtraGrid.GridControl m_availableRoleGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_availableRoleGridView;
        private DevExpress.XtraGrid.GridControl m_selectedRoleGrid;
        
        private DevExpress.XtraGrid.Views.Grid.GridView m_selectedRoleGridView;
        private System.Windows.Forms.Button m_ok;
        private System.Windows.Forms.Button m_cancel;
        private System.Windows.Forms.Button m_help;
        private System.Windows.Forms.Button m_addBtn;
        private System.Windows.Forms.Button m_removeBtn; 
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.ComponentModel.Container components = null;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        #endregion
        #region Constructors
        /// <summary>
        /// Both role lists are kept by reference, not copied, so the caller's userRoles list is the
        /// one edited here and read back after the dialog closes.
        /// </summary>
        public RoutingRoleForm(List<Connectivity.Services.ChangeOrder.RoutingDataForGrid> selectedmembers, List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid> availableRoles, List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid> userRoles)
        {
            InitializeComponent();
            // The title names the user only when exactly one member is passed; zero or several
            // members get the generic multiple-users caption.
            Text = selectedmembers.Count == 1 ? string.Format(Resource.EditRolesSingleUser, selectedmembers[0].UserName) : Resource.EditRolesMultipleUsers;
            m_availableRoles = availableRoles;
            m_currentRoles = userRoles;
            // Sort uses the element type's default ordering, so RoutingRoleDataForGrid must be
            // comparable or this call throws.
            m_availableRoles.Sort();
            m_currentRoles.Sort();
            // Shallow snapshot of the starting roles; the cancel and closing handlers copy it back
            // into m_currentRoles to undo edits.
            m_bakupRoles = new List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid>(m_currentRoles);
            // Hooked so that closing the window by any route, not only the Cancel button, goes
            // through the rollback check.
            FormClosing += new FormClosingEventHandler(RoutingRoleForm_FormClosing);
        }
        #endregion
        #region Data Members

        private List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid> m_currentRoles = new List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid>();
        private List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid> m_bakupRoles = new List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid>();
        private List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid> m_availableRoles = new List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid>();
        #endregion
        #region Overrides
        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Private Methods

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingRoleForm));
            this.m_availableRoleGrid = new DevExpress.XtraGrid.GridControl();
            this.m_availableRoleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_selectedRoleGrid = new DevExpress.XtraGrid.GridControl();
            this.m_selectedRoleGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_ok = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_help = new System.Windows.Forms.Button();
            this.m_addBtn = new System.Windows.Forms.Button();
            this.m_removeBtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // m_availableRoleGrid
            // 
            this.m_availableRoleGrid.AllowDrop = true;
            resources.ApplyResources(this.m_availableRoleGrid, "m_availableRoleGrid");
            this.m_availableRoleGrid.MainView = this.m_availableRoleGridView;
            this.m_availableRoleGrid.Name = "m_availableRoleGrid";
            this.m_helpProviderDialog.SetShowHelp(this.m_availableRoleGrid, ((bool)(resources.GetObject("m_availableRoleGrid.ShowHelp"))));
            this.m_availableRoleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_availableRoleGridView});
            this.m_availableRoleGrid.GotFocus += new System.EventHandler(this.m_availableRoleGrid_GotFocus);
            // 
            // m_availableRoleGridView
            // 
            this.m_availableRoleGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.m_availableRoleGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_availableRoleGridView.GridControl = this.m_availableRoleGrid;
            resources.ApplyResources(this.m_availableRoleGridView, "m_availableRoleGridView");
            this.m_availableRoleGridView.Name = "m_availableRoleGridView";
            this.m_availableRoleGridView.OptionsBehavior.Editable = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowFilter = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowGroup = false;
            this.m_availableRoleGridView.OptionsCustomization.AllowSort = false;
            this.m_availableRoleGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_availableRoleGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_availableRoleGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_availableRoleGridView.OptionsNavigation.UseTabKey = false;
            this.m_availableRoleGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_availableRoleGridView.OptionsSelection.MultiSelect = true;
            this.m_availableRoleGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.m_availableRoleGridView.OptionsView.ShowGroupPanel = false;
            this.m_availableRoleGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_availableRoleGridView_FocusedRowChanged);
            this.m_availableRoleGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_availableRoleGridView_SelectionChanged);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "RoleName";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // m_selectedRoleGrid
            // 
            this.m_selectedRoleGrid.AllowDrop = true;
            resources.ApplyResources(this.m_selectedRoleGrid, "m_selectedRoleGrid");
            this.m_selectedRoleGrid.MainView = this.m_selectedRoleGridView;
            this.m_selectedRoleGrid.Name = "m_selectedRoleGrid";
            this.m_helpProviderDialog.SetShowHelp(this.m_selectedRoleGrid, ((bool)(resources.GetObject("m_selectedRoleGrid.ShowHelp"))));
            this.m_selectedRoleGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_selectedRoleGridView});
            this.m_selectedRoleGrid.GotFocus += new System.EventHandler(this.m_selectedRoleGrid_GotFocus);
            // 
            // m_selectedRoleGridView
            // 
            this.m_selectedRoleGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.m_selectedRoleGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_selectedRoleGridView.GridControl = this.m_selectedRoleGrid;
            resources.ApplyResources(this.m_selectedRoleGridView, "m_selectedRoleGridView");
            this.m_selectedRoleGridView.Name = "m_selectedRoleGridView";
            this.m_selectedRoleGridView.OptionsBehavior.Editable = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowFilter = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowGroup = false;
            this.m_selectedRoleGridView.OptionsCustomization.AllowRowSizing = true;
            this.m_selectedRoleGridView.OptionsCustomization.AllowSort = false;
            this.m_selectedRoleGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_selectedRoleGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_selectedRoleGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_selectedRoleGridView.OptionsNavigation.UseTabKey = false;
            this.m_selectedRoleGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_selectedRoleGridView.OptionsSelection.MultiSelect = true;
            this.m_selectedRoleGridView.OptionsView.ShowGroupedColumns = true;
            this.m_selectedRoleGridView.OptionsView.ShowGroupPanel = false;
            this.m_selectedRoleGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_selectedRoleGridView_SelectionChanged);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "RoleName";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // m_ok
            // 
            resources.ApplyResources(this.m_ok, "m_ok");
            this.m_ok.Name = "m_ok";
            this.m_helpProviderDialog.SetShowHelp(this.m_ok, ((bool)(resources.GetObject("m_ok.ShowHelp"))));
            this.m_ok.Click += new System.EventHandler(this.m_ok_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancel, ((bool)(resources.GetObject("m_cancel.ShowHelp"))));
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_helpProviderDialog.SetShowHelp(this.m_help, ((bool)(resources.GetObject("m_help.ShowHelp"))));
            this.m_help.Click += new System.EventHandler(this.m_help_Click);
            // 
            // m_addBtn
            // 
            resources.ApplyResources(this.m_addBtn, "m_addBtn");
            this.m_addBtn.Name = "m_addBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_addBtn, ((bool)(resources.GetObject("m_addBtn.ShowHelp"))));
            this.m_addBtn.Click += new System.EventHandler(this.m_addBtn_Click);
            // 
            // m_removeBtn
            // 
            resources.ApplyResources(this.m_removeBtn, "m_removeBtn");
            this.m_removeBtn.Name = "m_removeBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_removeBtn, ((bool)(resources.GetObject("m_removeBtn.ShowHelp"))));
            this.m_removeBtn.Click += new System.EventHandler(this.m_removeBtn_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.m_helpProviderDialog.SetShowHelp(this.label2, ((bool)(resources.GetObject("label2.ShowHelp"))));
            // 
            // RoutingRoleForm
            // 
            this.AcceptButton = this.m_ok;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_selectedRoleGrid);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.m_removeBtn);
            this.Controls.Add(this.m_addBtn);
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_ok);
            this.Controls.Add(this.m_availableRoleGrid);
            this.HelpKeyword = "ID_pscoadmineditrolesref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RoutingRoleForm";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.RoutingRoleForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_availableRoleGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_selectedRoleGridView)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private void m_addBtn_Click(object sender, System.EventArgs e)
        {
            // The view allows multi-select, so several roles may be added at once; a role is
            // appended only if the current list does not already contain an equal one, so repeated
            // adds create no duplicates.
            foreach (int selectedRow in m_availableRoleGridView.GetSelectedRows())
            {
                Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid role = m_availableRoleGridView.GetRow(selectedRow) as Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid;
                if (!m_currentRoles.Contains(role))
                {
                    m_currentRoles.Add(role);
                }
            }

            // Re-sorts and rebinds so the added roles appear in order, and re-evaluates OK.
            RefreshSelectedRolesGrid();

            // Moving focus to the selected grid fires its GotFocus handler, which recomputes the
            // buttons and turns Add off.
            m_selectedRoleGrid.Select();
        }

        private void m_removeBtn_Click(object sender, System.EventArgs e)
        {
            if (m_selectedRoleGridView.SelectedRowsCount == 0)
            {
                return;
            }

            // Roles are collected before any are removed, so every selected row handle is read
            // against the unchanged list.
            List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid> selectedRoles = new List<Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid>();
            foreach (int selectedRow in m_selectedRoleGridView.GetSelectedRows())
            {
                Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid role = m_selectedRoleGridView.GetRow(selectedRow) as Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid;
                selectedRoles.Add(role);
            }

            foreach (Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid role in selectedRoles)
            {
                if (m_currentRoles.Contains(role))
                {
                    m_currentRoles.Remove(role);
                }
            }

            RefreshSelectedRolesGrid();

            // With one role left, Remove is turned off so the last role cannot be taken away.
            if (m_currentRoles.Count == 1)
            {
                m_removeBtn.Enabled = false;
            }

            // Focus moves to the available grid, whose GotFocus handler recomputes the buttons and
            // turns Remove off.
            m_availableRoleGrid.Select();
        }

        private void RoutingRoleForm_Load(object sender, System.EventArgs e)
        {
            // Binding happens on Load, after the constructor has already sorted both lists.
            m_availableRoleGrid.DataSource = m_availableRoles;
            if (m_currentRoles.Count == 0)
            {
                //Workaround for a bug in DevExpress control https://www.devexpress.com/Support/Center/Question/Details/A2649
                m_selectedRoleGrid.DataSource = m_availableRoles;
                // The selected grid ends up with no data source and starts empty.
                m_selectedRoleGrid.DataSource = null;
            }
            else
            {
                m_selectedRoleGrid.DataSource = m_currentRoles;
            }

            // With no current roles, OK starts disabled until at least one role is added.
            SetOKButtonState();
        }

        private void RefreshSelectedRolesGrid()
        {
            m_currentRoles.Sort();
            m_selectedRoleGrid.DataSource = m_currentRoles;
            // Forces the grid to re-read the list, since the same list object is assigned again.
            m_selectedRoleGrid.RefreshDataSource();

            SetOKButtonState();
        }

        private void m_ok_Click(object sender, System.EventArgs e)
        {
            // Setting OK before Close makes RoutingRoleForm_FormClosing keep the edits instead of
            // rolling back.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void m_availableRoleGrid_GotFocus(object sender, System.EventArgs e)
        {
            ConfigUI();
            // Only one direction is offered at a time: while the available grid is active, Remove
            // is off regardless of what ConfigUI decided.
            m_removeBtn.Enabled = false;
        }

        private void m_selectedRoleGrid_GotFocus(object sender, System.EventArgs e)
        {
            ConfigUI();
            m_addBtn.Enabled = false;
        }

        private void m_availableRoleGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ConfigUI();
            m_removeBtn.Enabled = false;
        }

        private void m_cancel_Click(object sender, System.EventArgs e)
        {   
            //Roll back 
            m_currentRoles.Clear();
            // The same list is cleared and refilled rather than replaced, so the caller's
            // reference sees the original roles again.
            m_currentRoles.AddRange(m_bakupRoles);

            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void RoutingRoleForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any result other than OK restores the starting roles; after Cancel this repeats the
            // rollback already done, with the same outcome.
            if (DialogResult != DialogResult.OK)
            {
                m_currentRoles.Clear();
                m_currentRoles.AddRange(m_bakupRoles);
            }
        }

        private void m_help_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void m_selectedRoleGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            ConfigUI();
            m_addBtn.Enabled = false;
        }
        
        private void m_availableRoleGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            ConfigUI();
            m_removeBtn.Enabled = false;
        }

        /// <summary>
        /// Add is enabled when at least one selected available row is a role not yet held. For
        /// example, selecting two roles already held leaves it off, and adding a third, unheld role
        /// to the selection turns it on.
        /// </summary>
        private void ConfigUI()
        {
            bool disableAdd = true;
            foreach (int selectedRow in m_availableRoleGridView.GetSelectedRows())
            {
                Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid role = m_availableRoleGridView.GetRow(selectedRow) as Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid;
                if (null != role && !m_currentRoles.Contains(role))
                {
                    disableAdd = false;
                    break;
                }
            }
            m_addBtn.Enabled = !disableAdd;

            bool removable = true;
            int[] selectedRows = m_selectedRoleGridView.GetSelectedRows();

            // Every selected current role must be marked Removable for Remove to be offered; rows
            // that do not resolve to a role are skipped.
            if (null != selectedRows)
            {
                foreach (int selectedRow in selectedRows)
                {
                    Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid role = m_selectedRoleGridView.GetRow(selectedRow) as Connectivity.Services.ChangeOrder.RoutingRoleDataForGrid;
                    if (null != role)
                    {
                        removable = removable && role.Removable;
                    }
                }
            }

            //Don't allow remove the last role
            if (m_currentRoles.Count <= 1 || m_currentRoles.Count <= m_selectedRoleGridView.SelectedRowsCount)
            {
                // Selecting every held role would empty the list, so Remove stays off. With 3
                // roles held and 3 rows selected it is disabled; with 3 held and 2 removable rows
                // selected it is enabled.
                m_removeBtn.Enabled = false;
            }
            else if (null != selectedRows && selectedRows.Length > 0 && removable)
            {
                m_removeBtn.Enabled = true;
            }
            else
            {
                m_removeBtn.Enabled = false;
            }
        }

        private void SetOKButtonState()
        {
            //Don't allow remove the last role and keep OK button be consistent.
            if (null == m_currentRoles || m_currentRoles.Count <= 0)
            {
                // OK is unavailable while no role is held, so the dialog can only be confirmed
                // with at least one role.
                m_ok.Enabled = false;
            }
            else
            {
                m_ok.Enabled = true;
            }
        }

        #endregion
    }
}
