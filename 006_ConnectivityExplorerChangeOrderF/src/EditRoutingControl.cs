/*
 * Lets a user build or edit a routing list by moving participants between two grids: the left grid
 * shows available change order participants (m_coList) and the right grid shows routing
 * participants with their roles (m_routingList). A caller sets Mode and then calls SetRoutingData.
 * That call loads role definitions, in edit mode builds the routing list and a snapshot of it, and
 * fills the available list with users who are not already routed. Add, Remove and Edit Roles move
 * the same RoutingDataForGrid objects between the two lists and open RoutingRoleForm to pick
 * roles, while focus and selection events on each grid recompute which buttons are enabled.
 * UpdateMembersAndRoles compares the routing list with the snapshot and fills AddMembers and
 * DeleteMembers for the caller, and Clear empties the working lists before the control is reused.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Linq;
using Connectivity.Services.ChangeOrder;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.ChangeOrderFW.Admin;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// A table layout places the available grid, the button panel and the routing grid side by
    /// side. The designer code makes both grid views read-only and multi-select, and turns off
    /// sorting, grouping and filtering.
    /// </summary>
    public class EditRoutingControl : UserControl
    {
        private GridView m_routingParticipantsGridView;
        private GridControl m_routingParticipantsGrid;
        private Button m_editRoles;
        private Label label3;
        private Button m_removeBtn;
        private GridView m_coParticipantsGridView;
        private GridControl m_coParticipantsGrid;
        private Label label2;
        private Button m_addBtn;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components;
        /// <summary>
        /// Singleton manager; in add mode it supplies the routing role definitions.
        /// </summary>
        private ChangeOrderMgr m_coMgr;

        // m_routingList contains the participants the user is adding to the routing grid
        private List<RoutingDataForGrid> m_routingList;

        // m_coList contains participants that the user must choose from
        private List<RoutingDataForGrid> m_coList;

        // Contains role options available for participants
        private List<RoutingRoleDataForGrid> m_RoutingRoleDefGrid;

        // Tracks participants added to grid
        private Dictionary<long, RoutingDataForGrid> m_addMembers;

        // Tracks participants removed from grid
        private Dictionary<long, RoutingDataForGrid> m_deleteMembers;

        // Original routing members
        private Dictionary<long, RoutingDataForGrid> m_orgRoleMap;

        // Hold routing members from Routing Mitglieder tab.
        private RoutingMembers m_routingMembers;

        // Hold all users
        private List<ChangeOrderParticipant> m_userList;

        private TableLayoutPanel m_tableLayoutPanel;
        private Panel m_buttonsPanel;
        private GridColumn m_userNameGridColumn;
        private GridColumn m_routingUserNameGridColumn;
        private GridColumn m_roleNamesGridColumn;

        // Get original routing members so we know if they are deleted
        private List<long> m_originalMemberIds = new List<long>();

        private RoutingMode m_addOrEdit;

        /// <summary>
        /// Must be set before SetRoutingData, because it decides where role definitions come from
        /// and whether the routing grid is built from RoutingMembers.
        /// </summary>
        public RoutingMode Mode
        {
            get { return m_addOrEdit; }
            set { m_addOrEdit = value; }
        }

        /// <summary>
        /// Every list and map starts empty rather than null, so the grid and button-state code can
        /// iterate them before SetRoutingData runs.
        /// </summary>
        public EditRoutingControl()
        {
            InitializeComponent();
            m_coMgr = ChangeOrderMgr.Instance;
            m_coList = new List<RoutingDataForGrid>();
            m_routingList = new List<RoutingDataForGrid>();
            m_RoutingRoleDefGrid = new List<RoutingRoleDataForGrid>();
            m_addMembers = new Dictionary<long, RoutingDataForGrid>();
            m_deleteMembers = new Dictionary<long, RoutingDataForGrid>();
            m_orgRoleMap = new Dictionary<long, RoutingDataForGrid>();
            m_userList = new List<ChangeOrderParticipant>();
        }

        /// <summary>
        /// ConfigureChangeOrderGridUI and ConfigureRoutingGridUI read this, but setting it here
        /// does not rebuild either grid; SetRoutingData does that.
        /// </summary>
        public RoutingMembers RoutingMembers
        {
            get { return m_routingMembers; }
            set { m_routingMembers = value; }
        }

        /// <summary>
        /// Filled only by UpdateMembersAndRoles, which clears it first, so read it after that call.
        /// Keys are user ids; a value is either a new member with all its roles or an original
        /// member carrying just its added roles.
        /// </summary>
        public Dictionary<long, RoutingDataForGrid> AddMembers
        {
            get { return m_addMembers; }
        }

        /// <summary>
        /// Filled only by UpdateMembersAndRoles. Keys are user ids; a value is either an original
        /// member that left the routing list, with its snapshot roles, or one that stayed, carrying
        /// just the roles it lost.
        /// </summary>
        public Dictionary<long, RoutingDataForGrid> DeleteMembers
        {
            get { return m_deleteMembers; }
        }

        /// <summary>
        /// This is the live list bound to the right grid, and its entries are the same objects that
        /// move to and from the available list.
        /// </summary>
        public List<RoutingDataForGrid> RoutingList { get { return m_routingList; } }

        /// <summary>
        /// The setter only swaps the list reference; the grids are rebuilt from it by
        /// SetRoutingData.
        /// </summary>
        public List<ChangeOrderParticipant> COParticipants
        {
            get { return m_userList; }
            set { m_userList = value; }
        }

        /// <summary>
        /// m_userList keeps the caller's own list, so removing already routed users here and
        /// clearing it in Clear both change the caller's list.
        /// </summary>
        public void SetRoutingData(List<ChangeOrderParticipant> userList, RoutingMembers members)
        {
            m_userList = userList;
            m_routingMembers = members;

            // Add RoutingMembers to this list
            List<RoutingRoleDef> defs = new List<RoutingRoleDef>();

            // Get role defs
            if (m_addOrEdit == RoutingMode.ADD_ROUTING_MODE)
            {
                // Add mode takes definitions from the manager. Edit mode copies the ones carried
                // by members, so edit mode needs members to be non-null.
                defs = m_coMgr.GetRoutingRoleDefs();
            }
            else
            {
                foreach(RoutingRoleDef def in m_routingMembers.RoleDefs)
                {
                    defs.Add(def);
                }
            }

            // Role definitions are built only once until Clear empties m_RoutingRoleDefGrid, so a
            // later call without Clear, with other definitions or another mode, keeps the first set.
            if (m_RoutingRoleDefGrid.Count == 0)
            {
                foreach (RoutingRoleDef def in defs)
                {
                    RoutingRoleDataForGrid roleData = new RoutingRoleDataForGrid(def.RoleName, def.RoleId, def.EnableAdd, def.EnableDelete);
                    m_RoutingRoleDefGrid.Add(roleData);
                }
            }

            // Only edit mode loads existing members and takes the snapshot. In add mode the
            // routing list starts empty, so every member later counts as added.
            if (m_addOrEdit == RoutingMode.EDIT_ROUTING_MODE)
            {
                ConfigureRoutingGridUI();
            }

            // Runs after the routing grid is filled, because it filters routed users out of the
            // available list.
            ConfigureChangeOrderGridUI();
        }
        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Must clear the grids before reuse a grid control
        /// </summary>
        public void Clear()
        {
            // The working lists, original snapshot and role definitions are emptied, but the
            // original member ids are kept. m_userList is the caller's list, so clearing it empties
            // that list too. Only the available grid is refreshed.
            m_coList.Clear();
            m_routingList.Clear();
            m_addMembers.Clear();
            m_deleteMembers.Clear();
            m_orgRoleMap.Clear();
            m_RoutingRoleDefGrid.Clear();
            m_userList.Clear();
            m_coList.Clear();
            m_coParticipantsGridView.RefreshData();
        }

        /// <summary>
        /// Focuses the grid control that owns the view, and that grid's GotFocus handler then sets
        /// the buttons for it.
        /// </summary>
        private void SetGridFocus(GridView gridFoucsView)
        {
            gridFoucsView.GridControl.Focus();
        }

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRoutingControl));
            this.m_routingParticipantsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_routingParticipantsGrid = new DevExpress.XtraGrid.GridControl();
            this.m_editRoles = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.m_removeBtn = new System.Windows.Forms.Button();
            this.m_coParticipantsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_coParticipantsGrid = new DevExpress.XtraGrid.GridControl();
            this.label2 = new System.Windows.Forms.Label();
            this.m_addBtn = new System.Windows.Forms.Button();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_buttonsPanel = new System.Windows.Forms.Panel();
            this.m_userNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_routingUserNameGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_roleNamesGridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGrid)).BeginInit();
            this.m_tableLayoutPanel.SuspendLayout();
            this.m_buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_routingParticipantsGridView
            // 
            this.m_routingParticipantsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_routingUserNameGridColumn,
            this.m_roleNamesGridColumn});
            this.m_routingParticipantsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_routingParticipantsGridView.GridControl = this.m_routingParticipantsGrid;
            resources.ApplyResources(this.m_routingParticipantsGridView, "m_routingParticipantsGridView");
            this.m_routingParticipantsGridView.Name = "m_routingParticipantsGridView";
            this.m_routingParticipantsGridView.OptionsBehavior.Editable = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowFilter = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowGroup = false;
            this.m_routingParticipantsGridView.OptionsCustomization.AllowSort = false;
            this.m_routingParticipantsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_routingParticipantsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_routingParticipantsGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_routingParticipantsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_routingParticipantsGridView.OptionsNavigation.UseTabKey = false;
            this.m_routingParticipantsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_routingParticipantsGridView.OptionsSelection.MultiSelect = true;
            this.m_routingParticipantsGridView.OptionsView.ShowDetailButtons = false;
            this.m_routingParticipantsGridView.OptionsView.ShowGroupedColumns = true;
            this.m_routingParticipantsGridView.OptionsView.ShowGroupPanel = false;
            this.m_routingParticipantsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_routingParticipantsGridView_FocusedRowChanged);
            this.m_routingParticipantsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_routingParticipantsGridView_SelectionChanged);
            // 
            // m_routingParticipantsGrid
            // 
            resources.ApplyResources(this.m_routingParticipantsGrid, "m_routingParticipantsGrid");
            this.m_routingParticipantsGrid.MainView = this.m_routingParticipantsGridView;
            this.m_routingParticipantsGrid.Name = "m_routingParticipantsGrid";
            this.m_routingParticipantsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_routingParticipantsGridView});
            this.m_routingParticipantsGrid.GotFocus += new System.EventHandler(this.m_routingParticipantsGrid_GotFocus);
            // 
            // m_editRoles
            // 
            resources.ApplyResources(this.m_editRoles, "m_editRoles");
            this.m_editRoles.Name = "m_editRoles";
            this.m_editRoles.Click += new System.EventHandler(this.m_editRoles_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // m_removeBtn
            // 
            resources.ApplyResources(this.m_removeBtn, "m_removeBtn");
            this.m_removeBtn.Name = "m_removeBtn";
            this.m_removeBtn.Click += new System.EventHandler(this.m_removeBtn_Click);
            // 
            // m_coParticipantsGridView
            // 
            this.m_coParticipantsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_userNameGridColumn});
            this.m_coParticipantsGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.m_coParticipantsGridView.GridControl = this.m_coParticipantsGrid;
            resources.ApplyResources(this.m_coParticipantsGridView, "m_coParticipantsGridView");
            this.m_coParticipantsGridView.Name = "m_coParticipantsGridView";
            this.m_coParticipantsGridView.OptionsBehavior.Editable = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowFilter = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowGroup = false;
            this.m_coParticipantsGridView.OptionsCustomization.AllowSort = false;
            this.m_coParticipantsGridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_coParticipantsGridView.OptionsMenu.EnableColumnMenu = false;
            this.m_coParticipantsGridView.OptionsMenu.EnableFooterMenu = false;
            this.m_coParticipantsGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.m_coParticipantsGridView.OptionsNavigation.UseTabKey = false;
            this.m_coParticipantsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.m_coParticipantsGridView.OptionsSelection.MultiSelect = true;
            this.m_coParticipantsGridView.OptionsView.ShowDetailButtons = false;
            this.m_coParticipantsGridView.OptionsView.ShowGroupedColumns = true;
            this.m_coParticipantsGridView.OptionsView.ShowGroupPanel = false;
            this.m_coParticipantsGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.m_coParticipantsGridView_FocusedRowChanged);
            this.m_coParticipantsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_coParticipantsGridView_SelectionChanged);
            // 
            // m_coParticipantsGrid
            // 
            resources.ApplyResources(this.m_coParticipantsGrid, "m_coParticipantsGrid");
            this.m_coParticipantsGrid.MainView = this.m_coParticipantsGridView;
            this.m_coParticipantsGrid.Name = "m_coParticipantsGrid";
            this.m_coParticipantsGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_coParticipantsGridView});
            this.m_coParticipantsGrid.GotFocus += new System.EventHandler(this.m_coParticipantsGrid_GotFocus);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_addBtn
            // 
            resources.ApplyResources(this.m_addBtn, "m_addBtn");
            this.m_addBtn.Name = "m_addBtn";
            this.m_addBtn.Click += new System.EventHandler(this.m_addBtn_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.label2, 0, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_routingParticipantsGrid, 2, 1);
            this.m_tableLayoutPanel.Controls.Add(this.label3, 2, 0);
            this.m_tableLayoutPanel.Controls.Add(this.m_coParticipantsGrid, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.m_buttonsPanel, 1, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            // 
            // m_buttonsPanel
            // 
            this.m_buttonsPanel.Controls.Add(this.m_addBtn);
            this.m_buttonsPanel.Controls.Add(this.m_editRoles);
            this.m_buttonsPanel.Controls.Add(this.m_removeBtn);
            resources.ApplyResources(this.m_buttonsPanel, "m_buttonsPanel");
            this.m_buttonsPanel.Name = "m_buttonsPanel";
            this.m_tableLayoutPanel.SetRowSpan(this.m_buttonsPanel, 2);
            // 
            // m_userNameGridColumn
            // 
            resources.ApplyResources(this.m_userNameGridColumn, "m_userNameGridColumn");
            this.m_userNameGridColumn.FieldName = "UserName";
            this.m_userNameGridColumn.Name = "m_userNameGridColumn";
            // 
            // m_routingUserNameGridColumn
            // 
            resources.ApplyResources(this.m_routingUserNameGridColumn, "m_routingUserNameGridColumn");
            this.m_routingUserNameGridColumn.FieldName = "UserName";
            this.m_routingUserNameGridColumn.Name = "m_routingUserNameGridColumn";
            // 
            // m_roleNamesGridColumn
            // 
            resources.ApplyResources(this.m_roleNamesGridColumn, "m_roleNamesGridColumn");
            this.m_roleNamesGridColumn.FieldName = "RoleNames";
            this.m_roleNamesGridColumn.Name = "m_roleNamesGridColumn";
            // 
            // EditRoutingControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.Name = "EditRoutingControl";
            this.Load += new System.EventHandler(this.EditRoutingControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_routingParticipantsGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_coParticipantsGrid)).EndInit();
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Each routing entry removes at most one matching user from m_userList. The break right
        /// after Remove also ends the inner foreach, so the changed list is not enumerated again,
        /// which would throw.
        /// </summary>
        private void ConfigureChangeOrderGridUI()
        {
            // Prevent users we get for participants from the routing members tab(routing members control)
            foreach (RoutingDataForGrid routing in m_routingList)
            {
                foreach (ChangeOrderParticipant cop in m_userList)
                {
                    if (cop.Id == routing.UserId)
                    {
                        m_userList.Remove(cop);
                        break;
                    }
                }
            }

            List<RoutingRoleDef> defs = (m_routingMembers == null) ?
                m_coMgr.GetRoutingRoleDefs() :
                new List<RoutingRoleDef>(m_routingMembers.RoleDefs.AsEnumerable());

            // Create routing grid data
            foreach (ChangeOrderParticipant cop in m_userList)
            {
                // Available users start with an empty role list; they only get roles when they are
                // added through the role dialog.
                List<RoutingRoleDataForGrid> roleData = new List<RoutingRoleDataForGrid>();
                RoutingDataForGrid grid = new RoutingDataForGrid(cop.Name, cop.Id, roleData);
                m_coList.Add(grid);
            }

            // When no user remains, the grid's DataSource is left as it was. Entries are appended
            // to m_coList, so calling this again without Clear adds each user a second time.
            if (m_coList.Count > 0)
            {
                m_coList.Sort();
                m_coParticipantsGrid.DataSource = m_coList;
                m_coParticipantsGrid.RefreshDataSource();
            }
        }

        /// <summary>
        /// Does nothing when no RoutingMembers are set.
        /// </summary>
        private void ConfigureRoutingGridUI()
        {
            if (m_routingMembers != null)
            {
                bool takeSnapshot = false;

                // The snapshot is taken only on the first call after construction or Clear, which
                // empties m_orgRoleMap.
                if (m_orgRoleMap.Count == 0)
                {
                    takeSnapshot = true;
                }

                // Configure Change Order Participants gridview, create RoutingDataFor Grid out of RoutingMembers
                List<RoutingMember> members = m_routingMembers.Members;
                foreach (RoutingMember member in members)
                {
                    // Dont show users that dont have role data associated with them
                    if (member.RoleIds == null)
                    {
                        continue;
                    }

                    List<RoutingRoleDataForGrid> memberData = new List<RoutingRoleDataForGrid>();
                    // Each role id takes the first definition with that id, and ids with no
                    // matching definition are dropped. For example, ids {5, 9} with only
                    // definition 5 present give the member one role.
                    foreach (long id in member.RoleIds)
                    {
                        foreach (RoutingRoleDef def in m_routingMembers.RoleDefs)
                        {
                            if (def.RoleId == id)
                            {
                                RoutingRoleDataForGrid rolegridData = new RoutingRoleDataForGrid(def.RoleName, def.RoleId, def.EnableAdd, def.EnableDelete);
                                memberData.Add(rolegridData);
                                break;
                            }
                        }
                    }

                    RoutingDataForGrid coP = new RoutingDataForGrid(member.UserName, member.UserId, memberData);
                    // Entries are appended, both here and to m_originalMemberIds, so a second call
                    // without Clear repeats the members.
                    m_routingList.Add(coP);

                    // Keep track of original ids so we don't allow them to not be deleted from the grid
                    m_originalMemberIds.Add(member.UserId);

                    // Keep track of original role map to keep track of differences
                    if (takeSnapshot)
                    {
                        // The snapshot gets its own RoutingDataForGrid and a copy of the role
                        // list, so later changes to the routing entry's RoleData list leave it
                        // intact; the role objects themselves are shared. Dictionary.Add throws if
                        // two members share a UserId.
                        RoutingDataForGrid gridData = new RoutingDataForGrid(member.UserName, member.UserId, new List<RoutingRoleDataForGrid>(memberData));
                        m_orgRoleMap.Add(gridData.UserId, gridData);
                    }
                }

                RefreshRoutingGrid();
            }
        }

        /// <summary>
        /// Sorting uses RoutingDataForGrid's default ordering. Because sorting is turned off in the
        /// grid view, row handles then match list indexes, which m_addBtn_Click relies on when it
        /// focuses a row by IndexOf.
        /// </summary>
        private void RefreshRoutingGrid()
        {
            m_routingList.Sort();
            m_routingParticipantsGrid.DataSource = m_routingList;
            m_routingParticipantsGrid.RefreshDataSource();
        }

        /// <summary>
        /// Same steps as RefreshRoutingGrid, applied to the available list; rebinding after each
        /// move makes the grid show the list's new contents.
        /// </summary>
        private void RefreshCOParticipantsGrid()
        {
            m_coList.Sort();
            m_coParticipantsGrid.DataSource = m_coList;
            m_coParticipantsGrid.RefreshDataSource();
        }

        /// <summary>
        /// Returns the objects of the selected rows, or just the focused row when nothing is
        /// selected. Rows that are not RoutingDataForGrid, such as an invalid focused handle, are
        /// skipped, so the result may be empty but is never null.
        /// </summary>
        private List<RoutingDataForGrid> GetSelectedMembersFromGridView(GridView selectedGridView)
        {
            List<RoutingDataForGrid> userList = new List<RoutingDataForGrid>();
            RoutingDataForGrid grid = null;

            int[] selectedRows = selectedGridView.GetSelectedRows();
            if (selectedRows == null || selectedRows.Length == 0)
            {
                // No selected, just get the focused row
                grid = selectedGridView.GetRow(selectedGridView.FocusedRowHandle) as RoutingDataForGrid;
                if (grid != null)
                {
                    userList.Add(grid);
                }
            }
            else
            {
                for (int i = 0; i < selectedRows.Length; i++)
                {
                    grid = selectedGridView.GetRow(selectedRows[i]) as RoutingDataForGrid;
                    if (grid != null)
                    {
                        userList.Add(grid);
                    }
                }
            }
            return userList;
        }
        #region Event Handlers

        /// <summary>
        /// Focusing the available grid on load raises its GotFocus handler, which sets the first
        /// button states.
        /// </summary>
        private void EditRoutingControl_Load(object sender, EventArgs e)
        {
            SetGridFocus(m_coParticipantsGridView);
        }

        private void m_addBtn_Click(object sender, EventArgs e)
        {
            // Get selected users from grid
            List<RoutingDataForGrid> selectedUsers = GetSelectedMembersFromGridView(m_coParticipantsGridView);
            if(selectedUsers == null || selectedUsers.Count <= 0)
            {
                // Nothing is selected.
                return;
            }

            // Get addable role defs
            List<RoutingRoleDataForGrid> membersAddableData = new List<RoutingRoleDataForGrid>();
            foreach (RoutingRoleDataForGrid data in m_RoutingRoleDefGrid)
            {
                if (data.Addable)
                {
                    membersAddableData.Add(data);
                }
            }

            // Get roles to be assigned to participants
            List<RoutingRoleDataForGrid> selectedRoles = new List<RoutingRoleDataForGrid>();

            // selectedRoles starts empty and goes to the dialog; after OK, its contents become the
            // roles of every selected user.
            RoutingRoleForm addForm = new RoutingRoleForm(selectedUsers, membersAddableData, selectedRoles);
            addForm.ShowDialog();

            // A cancelled dialog leaves both lists and all role data untouched.
            if (addForm.DialogResult != DialogResult.OK) return;

            // Assign user roles to the user selected in the grid.
            foreach (var user in selectedUsers)
            {
                // Each user gets its own list holding the same role objects, so a later edit to
                // one user's list does not reach the others. updateRoleName then recomputes
                // RoleNames.
                user.RoleData = new List<RoutingRoleDataForGrid>();
                user.RoleData.AddRange(selectedRoles);
                user.updateRoleName();
            }

            // Update routing grid with selected participants and remove them from the CO grid.
            RoutingDataForGrid firstUser = null;
            foreach (RoutingDataForGrid user in selectedUsers)
            {
                // The same objects move from the available list to the routing list, keeping their
                // new role data.
                m_routingList.Add(user);
                if (firstUser == null) firstUser = user;
                m_coList.Remove(user);
            }

            RefreshRoutingGrid();
            RefreshCOParticipantsGrid();

            // Set focus on the routing participants grid.
            m_routingParticipantsGrid.Select();
            m_coParticipantsGridView.ClearSelection();
            m_routingParticipantsGridView.ClearSelection();
            int newFocus = m_routingList.IndexOf(firstUser);
            m_routingParticipantsGridView.FocusedRowHandle = newFocus;
            m_routingParticipantsGridView.SelectRow(m_routingParticipantsGridView.FocusedRowHandle);
        }

        private void m_removeBtn_Click(object sender, EventArgs e)
        {
            int[] selectedRows = m_routingParticipantsGridView.GetSelectedRows();
            List<RoutingDataForGrid> toRemoveUsers = new List<RoutingDataForGrid>();

            foreach (int elem in selectedRows)
            {
                RoutingDataForGrid grid = m_routingParticipantsGridView.GetRow(elem) as RoutingDataForGrid;
                if (grid != null)
                {
                    // Role data is cleared in place as users go back to the available list, so a
                    // user added again starts with no roles. The snapshot holds its own copy of
                    // the role list and is not affected.
                    grid.RoleData.Clear();
                    toRemoveUsers.Add(grid);
                }
            }

            foreach (RoutingDataForGrid removeUser in toRemoveUsers)
            {
                // The Contains check keeps a row from being moved twice.
                if (m_routingList.Contains(removeUser))
                {
                    m_routingList.Remove(removeUser);
                    m_coList.Add(removeUser);
                }
            }

            RefreshRoutingGrid();
            RefreshCOParticipantsGrid();

            // Set focus on the CO participants grid.
            m_coParticipantsGrid.Select();
            m_coParticipantsGridView.ClearSelection();
            m_routingParticipantsGridView.ClearSelection();
            m_coParticipantsGridView.SelectRow(m_coParticipantsGridView.FocusedRowHandle);
        }

        /// <summary>
        /// Runs while the available grid is active, so Remove and Edit Roles are always turned off.
        /// Add needs at least one available user, a selection and any addable definition; for
        /// example, definitions {not addable, addable} enable Add because the loop stops at the
        /// first addable one.
        /// </summary>
        private void SetParticipantsButtonState()
        {
            // Add is enabled only if there's addable role data and a row is selected.
            m_addBtn.Enabled = false;
            if (m_coList.Count > 0 && m_coParticipantsGridView.SelectedRowsCount > 0)
            {
                foreach (RoutingRoleDataForGrid roleData in m_RoutingRoleDefGrid)
                {
                    m_addBtn.Enabled = roleData.Addable;
                    if (m_addBtn.Enabled) break;
                }
            }
            else
            {
                m_addBtn.Enabled = false;
            }

            m_removeBtn.Enabled = false;
            m_editRoles.Enabled = false;
        }

        /// <summary>
        /// Selection and focused-row changes in the available grid both recompute the buttons for
        /// that grid.
        /// </summary>
        private void m_coParticipantsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetParticipantsButtonState();
        }

        private void m_coParticipantsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetParticipantsButtonState();
        }

        /// <summary>
        /// Focus, selection and focused-row changes in the routing grid all go through
        /// SetRoutingButtonState.
        /// </summary>
        private void m_routingParticipantsGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            SetRoutingButtonState();
        }

        private void m_routingParticipantsGrid_GotFocus(object sender, EventArgs e)
        {
            SetRoutingButtonState();
        }

        private void m_coParticipantsGrid_GotFocus(object sender, EventArgs e)
        {
            SetParticipantsButtonState();
        }

        // Assign the selected role to the selected person in the routing participants list
        private void m_editRoles_Click(object sender, EventArgs e)
        {
            // Get selected rows
            int[] selectedRows = m_routingParticipantsGridView.GetSelectedRows();
            // Uses the first selected row; SetRoutingButtonState enables this button only when
            // exactly one row is selected.
            RoutingDataForGrid user = m_routingParticipantsGridView.GetRow(selectedRows[0]) as RoutingDataForGrid;

            // Get roles
            List<RoutingRoleDataForGrid> membersAddableData = new List<RoutingRoleDataForGrid>();
            foreach (RoutingRoleDataForGrid data in m_RoutingRoleDefGrid)
            {
                if (data.Addable)
                {
                    membersAddableData.Add(data);
                }
            }

            List<RoutingDataForGrid> member = new List<RoutingDataForGrid>(){user};

            // The user's own RoleData list is passed as the selected roles, so any change the
            // dialog makes to it applies to the user directly rather than to a copy.
            RoutingRoleForm addForm = new RoutingRoleForm(member, membersAddableData,user.RoleData);
            addForm.ShowDialog();

            if(addForm.DialogResult == DialogResult.OK)
            {
                // The grid is rebound only when the recomputed RoleNames text differs from the
                // text before the dialog.
                string originalRoleName = user.RoleNames;
                user.updateRoleName();
                // Update grid
                if (!originalRoleName.Equals(user.RoleNames))
                {
                    RefreshRoutingGrid();
                }
            }
        }

        /// <summary>
        /// Compares the routing list with the snapshot from ConfigureRoutingGridUI. Example:
        /// original A {R1, R2} now holding {R2, R3} puts A {R3} in AddMembers and A {R1} in
        /// DeleteMembers. A new user B {R1} goes into AddMembers whole, and an original user C no
        /// longer in the list goes into DeleteMembers with its snapshot roles.
        /// </summary>
        public void UpdateMembersAndRoles()
        {
            m_addMembers.Clear();
            m_deleteMembers.Clear();

            foreach (RoutingDataForGrid routingMember in m_routingList)
            {
                // Presence in the snapshot decides between a role diff and a whole new member. In
                // add mode the snapshot is empty, so every entry counts as new and is stored as
                // the routing object itself.
                if (m_orgRoleMap.ContainsKey(routingMember.UserId))
                {
                    // Member was already a part of the routing, check for role changes
                    RoutingDataForGrid orgMember = m_orgRoleMap[routingMember.UserId];

                    // Check for role changes
                    List<RoutingRoleDataForGrid> addedRoleData = new List<RoutingRoleDataForGrid>();
                    List<RoutingRoleDataForGrid> deletedRoleData = new List<RoutingRoleDataForGrid>();

                    // Added roles
                    foreach (RoutingRoleDataForGrid roleData in routingMember.RoleData)
                    {
                        // Contains uses RoutingRoleDataForGrid's equality, and snapshot roles are
                        // separate objects from the ones in m_RoutingRoleDefGrid.
                        if (!orgMember.RoleData.Contains(roleData))
                        {
                            addedRoleData.Add(roleData);
                        }
                    }

                    // We need to add a memebr
                    if (addedRoleData.Count > 0)
                    {
                        // A fresh entry carries only the added roles, so the routing entry itself
                        // is left unchanged; one user can appear in both output maps.
                        RoutingDataForGrid newMember = new RoutingDataForGrid(routingMember.UserName, routingMember.UserId,  addedRoleData);
                        m_addMembers.Add(routingMember.UserId, newMember);
                    }

                    // Delete roles
                    foreach (RoutingRoleDataForGrid roleData in orgMember.RoleData)
                    {
                        if (!routingMember.RoleData.Contains(roleData))
                        {
                            // Was in the original list, no longer there. Delete it.
                            deletedRoleData.Add(roleData);
                        }
                    }

                    // We need to delete a member
                    if (deletedRoleData.Count > 0)
                    {
                        RoutingDataForGrid deleteMember = new RoutingDataForGrid(routingMember.UserName, routingMember.UserId, deletedRoleData);
                        m_deleteMembers.Add(routingMember.UserId, deleteMember);
                    }
                }
                else
                {
                    // Member was not original member in the routing list, add them.
                    m_addMembers.Add(routingMember.UserId, routingMember);
                }
            }

            // Check for deleted users, did any routing users get removed?
            foreach (long key in m_orgRoleMap.Keys)
            {
                // Snapshot entries are separate objects from routing list entries, so this
                // Contains relies on RoutingDataForGrid's equality to find members that are still
                // present.
                if (!m_routingList.Contains(m_orgRoleMap[key]))
                {
                    m_deleteMembers.Add(key, m_orgRoleMap[key]);
                }
            }
        }


        #endregion

        /// <summary>
        /// Runs while the routing grid is active, so Add is always turned off at the end. Edit
        /// Roles needs exactly one selected row and any addable definition. Remove is first judged
        /// on the role definitions and needs a selection that is not every row, with every
        /// definition Removable. A final pass can turn Remove back on for selections made up only
        /// of users not recorded in m_originalMemberIds.
        /// </summary>
        private void SetRoutingButtonState()
        {
            if (m_routingList.Count > 0)
            {
                m_removeBtn.Enabled = true;
                m_editRoles.Enabled = false;
                // Check for one and only on row selected
                if (m_routingParticipantsGridView.SelectedRowsCount != 1)
                {
                    m_editRoles.Enabled = false;
                }
                else
                {
                    // Make sure the person selected's role defs allow adding
                    foreach (var roleData in m_RoutingRoleDefGrid)
                    {
                        // OR-accumulates, so one addable definition is enough.
                        m_editRoles.Enabled = roleData.Addable || m_editRoles.Enabled;
                    }
                }

                if (m_routingParticipantsGridView.SelectedRowsCount == 0)
                {
                    // Make sure a row is selected, first row is selected by default, disable
                    m_removeBtn.Enabled = false;
                }
                else if (m_routingParticipantsGridView.SelectedRowsCount == m_routingParticipantsGridView.RowCount)
                {
                    // Make sure they are not trying to remove all users from the routing list, disable
                    m_removeBtn.Enabled = false;
                }
                else if (m_routingParticipantsGridView.FocusedRowHandle >= 0)
                {
                    int[] selectedRows = m_routingParticipantsGridView.GetSelectedRows();
                    m_removeBtn.Enabled = false;
                    // Check to see if any selected rows can be removed
                    if (selectedRows != null && selectedRows.Length != 0)
                    {
                        m_removeBtn.Enabled = true;
                        foreach (int index in selectedRows)
                        {
                            // A selected handle at or beyond RowCount turns Remove off outright.
                            if (index >= m_routingParticipantsGridView.RowCount)
                            {
                                m_removeBtn.Enabled = false;
                                break;
                            }

                            List<RoutingRoleDataForGrid> roleData = new List<RoutingRoleDataForGrid>();
                            // roleData is the shared definition list here, not the selected user's
                            // roles, so every selected row gives the same result.
                            if (m_RoutingRoleDefGrid != null)
                            {
                                roleData = m_RoutingRoleDefGrid;
                            }
                            else
                            {
                                RoutingDataForGrid user = m_routingParticipantsGridView.GetRow(index) as RoutingDataForGrid;
                                if (user != null && user.RoleData != null)
                                {
                                    roleData = user.RoleData;
                                }
                            }

                            // Check to see if any users are removeable
                            if (roleData.Count > 0)
                            {
                                // AND-accumulates, so one non-removable definition turns Remove
                                // off. For example, {R1 removable, R2 not} disables it.
                                foreach (RoutingRoleDataForGrid rolePerson in roleData)
                                {
                                    // Determine pass/fail, true for pass, false for fail
                                    m_removeBtn.Enabled = (m_removeBtn.Enabled && rolePerson.Removable);
                                }
                            }
                            else
                            {
                                // With no role definitions at all, Remove is turned off.
                                m_removeBtn.Enabled = false;
                            }
                        }
                    }
                }
            }
            else
            {
                m_removeBtn.Enabled = false;
                m_editRoles.Enabled = false;
            }

            // Check on whether the role value removable set to false.
            if (!m_removeBtn.Enabled)
            {
                // Uses the selected rows, or the focused row when none are selected. Remove comes
                // back on only when no chosen user is in m_originalMemberIds, which Clear does not
                // empty. For example, selecting new user B alone enables it, but selecting B
                // together with original A does not. This pass also runs after the all-rows and
                // empty-list cases.
                List<RoutingDataForGrid> selectedRows = GetSelectedMembersFromGridView(m_routingParticipantsGridView);
                if (selectedRows != null && selectedRows.Count > 0)
                {
                    m_removeBtn.Enabled = true;
                    // Determine if user was already originally part of the list, if they are we should not allow them to remove the user.
                    foreach (RoutingDataForGrid data in selectedRows)
                    {
                        if (m_originalMemberIds.Contains(data.UserId))
                        {
                            m_removeBtn.Enabled = false;
                            break;
                        }
                    }
                }
            }
            // Disable this regardless
            m_addBtn.Enabled = false;
        }

        private void m_routingParticipantsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            SetRoutingButtonState();
        }

    }
}
