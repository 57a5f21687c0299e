using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Connectivity.Application.VaultBase;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public partial class CORoutingControl : UserControl
    {
        /// <summary>
        /// A list variable containing entries representing all the routings for input workflow ID.
        /// </summary>
        private List<Routing> m_allRoutings= new List<Routing>();

        private Routing m_selectedRouting;
        private List<ChangeOrderParticipant> m_allUsers = new List<ChangeOrderParticipant>();
        private long m_workFlowID;
        private string m_workFlowState;

        private const int MarginRight = 16;
        private const int ImageSize = 16;
        private bool m_blnDirty;
        private ChangeOrderMgr m_CODataMgr;
        private RoutingDataForGrid m_focusRow;
        private Button m_editBtn;
        private bool m_isInitial;
        private RoutingMembers m_allMembers;
        private ComponentMode m_mode;
        private Label m_unamLabel;
        private PictureBox m_unamIcon;

        /// <summary>
        /// Internal flag used during initial population of the control
        /// The member routing grid gets diffrent overhead when populated
        /// than during normal refresh (like changing the selected routing)
        /// </summary>
        private bool m_initRouting = true;
        private List<RoutingDataForGrid> m_routingList = new List<RoutingDataForGrid>();

        /// <summary>
        /// A list that identifies the Add-RoutingRoleMap for this control
        /// These represent the changed between and existing CO and a new routing
        /// If this is a new CO the delete list will contain empty entries for users after the inital Save
        /// is called the add and remove lists will be recreated with real data to represent the diffrences
        /// from any potential routing overide.
        /// </summary>
        private List<RoutingRoleMap> m_addMap = new List<RoutingRoleMap>();

        /// <summary>
        /// A list that identified the Delete Routing Role map for this control.
        /// </summary>
        private List<RoutingRoleMap> m_delMap = new List<RoutingRoleMap>();

        public CORoutingControl()
        {
            InitializeComponent();
            this.routingMemberGridView.CustomDrawCell += new DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.routingMemberGridView_CustomDrawCell);
            this.m_routingComboBox.Enabled = false;
            this.m_editBtn.Enabled = false;
            this.m_CODataMgr = ChangeOrderMgr.Instance;
        }

        public void Populate()
        {
            // Only the first call clears the dirty flag. Later calls leave it as it is.
            if (!m_isInitial)
            {
                // during inital population this forces the dirty flag off after inital population of the tab
                // But before popualting any custom data (that will force the dirty flag ON)
                m_isInitial = true;
                m_blnDirty = false;
            }
            PerformanceLoggingUtil.LogPerformanceMessage("CORoutingControl_Populate_Finished");
        }

        /// <summary>
        /// Used by the prams tab controller to see if anything that is
        /// related to editing this form has been changed.
        /// </summary>
        /// <returns>true if this tab is dirty</returns>
        public bool IsDirty()
        {
            return m_blnDirty;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RoutingMembers AllMembers
        {
            get { return m_allMembers; }
            set { 
                m_allMembers = value; 
            }
        }
        public ComponentMode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                if (m_mode == ComponentMode.EDIT_MODE)
                {
                    // if this form or any of its parent is READ ONLY turn off the edit button
                    m_editBtn.Enabled = (this.ParentForm is CODetailForm);
                }
            }
        }

        /// <summary>
        /// Returns the Map groups that identify the items that need
        /// to be added to a users routing group.  
        /// </summary>
        public List<RoutingRoleMap> AddMemberMap
        {
            get { return m_addMap; }
        }
        /// <summary>
        /// Returns the Map groups that identify the item that need to be
        /// Deleted from a users routing group.
        /// </summary>
        public List<RoutingRoleMap> DeleteMemberMap
        {
            get { return m_delMap; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ChangeOrderParticipant> AllUsers
        {
            get { return m_allUsers; }
            set { m_allUsers = value; }
        }

        public Routing SelectedRouting
        {

            set
            {
                // This must be assigned before the combo box is filled. Setting SelectedItem
                // raises SelectedIndexChanged, and that handler returns early only when the combo
                // box text already equals m_selectedRouting.Name.
                m_selectedRouting = value;
                m_routingComboBox.Tag = m_selectedRouting;
                // The combo box then holds just this one routing name, so the user cannot pick a
                // different routing from it afterwards.
                m_routingComboBox.Items.Clear();
                m_routingComboBox.Items.Add(m_selectedRouting.Name);
                m_routingComboBox.SelectedItem = m_routingComboBox.Items[0];
                SetUnanimousApprovalWidgets(m_selectedRouting.ReqAllApproval);
            }
        }

        public System.Int64 WorkFlowID
        {
            get { return m_workFlowID; }
            set { m_workFlowID = value; }
        }

        public string WorkFlowState
        {
            get { return m_workFlowState; }
            set { m_workFlowState = value; }
        }
        public System.Int64 RoutingID
        {
            get
            {
                if (m_selectedRouting != null)
                {
                    return m_selectedRouting.Id;
                }
                else
                {
                    // -1 is the same value GetAllRoutings treats as "use the default routing".
                    return -1;
                }
            }
        }
        public bool Dirty
        {
            get { return m_blnDirty; }
            set { m_blnDirty = value; }
        }
        public void EnableSelectRouting(bool bEnable)
        {
            this.m_routingComboBox.Enabled = bEnable;
        }


        private void ConfigureGrid(DevExpress.XtraGrid.Views.Grid.GridView targetGridView)
        {
            targetGridView.Columns["UserName"].Caption = Resource.IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_USERCOLUMNHEADER;
            targetGridView.Columns["UserName"].VisibleIndex = 0;
            targetGridView.Columns["RoleNames"].Caption = Resource.IDS_COROUTINGCONTROL_ROUTINGMEMBERGRIDVIEW_ROLECOLUMNHEAD;
            targetGridView.Columns["RoleNames"].VisibleIndex = 1;
            // A VisibleIndex of -1 hides the column, and with ShowInCustomizationForm set to false
            // the user cannot bring it back.
            targetGridView.Columns["UserId"].VisibleIndex = -1; // these columns should not be shown
            targetGridView.Columns["UserId"].OptionsColumn.ShowInCustomizationForm = false;

        }

        private void routingMemberGridView_CustomDrawCell(object sender, DevExpress.XtraGrid.Views.Base.RowCellCustomDrawEventArgs e)
        {
            try
            {
                // Only the icon column is drawn here. The 16 by 16 image is placed at the cell's
                // top-left corner, and e.Handled is not set, so the default cell drawing still
                // follows.
                if (e.Column.FieldName == "Icon")
                {
                    e.Graphics.DrawImage(FrameworkImages.GetImage(FrameworkImages.ImageIds16.USER), e.Bounds.Left, e.Bounds.Top, ImageSize, ImageSize);
                }
            }
            catch (Exception)
            {
                // the RoutingComboBox triggers 2 CellCustomDraw events the second one is a throw
                // suspect that remembering the last row and cell will stop this but I'm putting this
                // hear to stop the pain of the exception = UI user should never see this
            } 
        }

        private void routingMemberGridView_StartSorting(object sender, System.EventArgs e)
        {
            if (m_initRouting)
            {
                
                // On the first sort the list is only captured in its current order, to give later
                // sorts a handle-to-row mapping.
                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    m_routingList.Add(this.routingMemberGridView.GetRow(i) as RoutingDataForGrid);
                }
                m_initRouting = false;
            }
            else
            {
                // Later sorts record the focused row object before the order changes. This relies
                // on m_routingList holding the rows in the order that matched the row handles
                // before this sort.
                int focusPos = this.routingMemberGridView.FocusedRowHandle;
                // FocusedRowHandle is negative when no data row is focused, and then no row is
                // remembered.
                if (focusPos >= 0)
                {
                    this.routingMemberGridView.BeginSelection();
                    m_focusRow = m_routingList[focusPos];
                }
                m_routingList.Clear();
            }
        }
        private void routingMemberGridView_EndSorting(object sender, System.EventArgs e)
        {
            // we need to find and set the focusrow pos after the list has been re-sorted
            // it may have moved.
            if (m_focusRow != null)
            {
                // The list is rebuilt in the new order, and the remembered row is found with == to
                // restore focus at its new handle.
                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    m_routingList.Add(this.routingMemberGridView.GetRow(i) as RoutingDataForGrid);
                }
                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    if (m_routingList[i] == m_focusRow)
                    {
                        this.routingMemberGridView.FocusedRowHandle = i;
                        break;
                    }
                }
                this.routingMemberGridView.EndSelection();
                m_focusRow = null;
            }
            else if (m_routingList.Count == 0)
            {
                for (int i = 0; i < this.routingMemberGridView.RowCount; i++)
                {
                    m_routingList.Add(this.routingMemberGridView.GetRow(i) as RoutingDataForGrid);
                }
            }
        }

        /// <summary>
        /// Called when the Edit... button is pressed.
        /// </summary>
        /// <param name="sender">The widget that sent this message</param>
        /// <param name="e">Not used</param>
        private void m_editBtn_Click(object sender, EventArgs e)
        {
            EditRoutingForm editForm = new EditRoutingForm();
            // -1 is passed because no change order id exists yet.
            editForm.ChangeOrderID = -1; // not valid today as this form is hosted in the "NEW" CO form
            editForm.WorkflowID = m_workFlowID;
            editForm.AllMembers = this.m_allMembers;
            editForm.RoutingID = m_selectedRouting.Id;

            if (editForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Any OK result marks the tab dirty, even when no member or role was changed.
                m_blnDirty = true;
                // build an apprpiate routing members structure and call refresh data to show the new data
                // this should be we can optimize for ONLY changeing the grid when needed, but I felt making
                // the edit form bimodal to get deltas and a potentail save in one round trip was a "bridge to far"
                List<RoutingMember> members = new List<RoutingMember>(editForm.RoutingList.Count);
                for (int i = 0; i < editForm.RoutingList.Count; i++)
                {
                    RoutingDataForGrid item = editForm.RoutingList[i];
                    RoutingMember rm = new RoutingMember();
                    rm.UserName = item.UserName;
                    rm.UserId = item.UserId;
                    // Role ids keep the order of the edit form's RoleData.
                    long[] roles = new long[item.RoleData.Count];
                    for (int j = 0; j < item.RoleData.Count; j++)
                    {
                        roles[j] = item.RoleData[j].RoleId;
                    }
                    rm.RoleIds = roles;
                    members.Add(rm);
                }
                // RoleDefs are carried over from the previous members. The grid lookup needs a
                // definition for every role id the edit form returned, and a missing one throws
                // KeyNotFoundException.
                RoutingMembers allMembers = new RoutingMembers();
                allMembers.Members = members;
                allMembers.RoleDefs = m_allMembers.RoleDefs;
                
                m_allMembers = allMembers;
                
                // handle a routing override
                if (m_selectedRouting.Id != editForm.RoutingID)
                {
                    // set the routing to the one the user overrode to.
                    foreach (Routing routing in m_allRoutings)
                    {
                        if (routing.Id == editForm.RoutingID)
                        {
                            this.SelectedRouting = routing;
                        }
                    }
                }
                // This runs after any routing switch so the grid shows the edited members rather
                // than that routing's stored members.
                RefreshData(m_allMembers);
            }
        }
        /// <summary>
        /// Called when ever the combo box selected item changes.
        /// </summary>
        /// <param name="sender">The control that issued the event</param>
        /// <param name="e">Not used</param>
        private void m_routingComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // check to see if we even need to bother with this event
            if (m_selectedRouting != null && m_selectedRouting.Name == m_routingComboBox.Text)
            {
                return;
            }
            // Routings are matched by name, and the loop does not stop at the first hit. If names
            // repeat, the last match becomes selected, and members are fetched once for each
            // match.
            for (int idx = 0; idx < m_allRoutings.Count; idx++)
            {
                
                Routing routing = m_allRoutings[idx];
                if (m_routingComboBox.Text == routing.Name)
                {
                    m_selectedRouting = routing;
                    GetRoutingMembersByRoutingId(routing.Id);
                    SetUnanimousApprovalWidgets(routing.ReqAllApproval);
                }
            }
        }

        private void SetUnanimousApprovalWidgets(bool reqAllApproval)
        {
            if (reqAllApproval)
            {
                m_unamIcon.Image = VaultImages.GetImage(VaultImages.ImageIds16.COMMENT_APPROVED);
                m_unamLabel.Text = Resource.IDS_ROUTING_UNAM_REQ;
            }
            else
            {
                m_unamIcon.Image = VaultImages.GetImage(VaultImages.ImageIds16.COMMENT_NOT_APPROVED);
                m_unamLabel.Text = Resource.IDS_ROUTING_UNAM_NOT_REQ;
            }
        }

        private void GetRoutingMembersById(List<RoutingMember> routingMembers, List<RoutingRoleDef> routingRoles)
        {
            // offset the dirty flag
            bool noMemberRows = true;
            List<RoutingDataForGrid> listForGrid = new List<RoutingDataForGrid>();


            // build helper dictionary to get access to role days
            Dictionary<long, RoutingRoleDef> lookUpTable = new Dictionary<long, RoutingRoleDef>();
            foreach (RoutingRoleDef roleDef in routingRoles)
            {
                // Add throws ArgumentException if two role definitions share a RoleId, and the
                // indexer below throws KeyNotFoundException for a member role with no definition.
                lookUpTable.Add(roleDef.RoleId,roleDef);
            }
            // build grid item data structure
            foreach (RoutingMember routingMember in routingMembers)
            {
                // Members with a null or empty RoleIds array are not shown in the grid.
                if (routingMember.RoleIds != null && routingMember.RoleIds.Length >= 1)
                {
                    List<RoutingRoleDataForGrid> rolesDataList = new List<RoutingRoleDataForGrid>();
                    for (int j = 0; j < routingMember.RoleIds.Length; j++)
                    {
                        RoutingRoleDef rrd = lookUpTable[routingMember.RoleIds[j]];
                        RoutingRoleDataForGrid rdg = new RoutingRoleDataForGrid(rrd.RoleName, rrd.RoleId, rrd.EnableAdd,rrd.EnableDelete);
                        rolesDataList.Add(rdg);
                    }
                    RoutingDataForGrid rdalg = new RoutingDataForGrid(routingMember.UserName, routingMember.UserId, rolesDataList);
                    listForGrid.Add(rdalg);
                    noMemberRows = false;
                }
            }
            // The data source is replaced only when at least one row was built. With no such
            // member, the grid keeps the rows it showed before.
            if (noMemberRows == false)
            {
                this.routingMemberGridControl.DataSource = listForGrid;
                this.ConfigureGrid(routingMemberGridView);
            }
        }


        private void RefreshData(RoutingMembers members)
        {
            GetChangeOrderMembersById(members.Members, members.RoleDefs);
        }

        /// <summary>
        /// Clears out propery variable used for tracking state
        /// on the control
        /// </summary>
        public void Clear()
        {
            // m_allMembers and the add and delete maps are not reset here.
            m_allRoutings.Clear();
            m_selectedRouting = null;
            m_routingComboBox.Tag = null;
            m_routingComboBox.Items.Clear();
            m_blnDirty = false;
        }

        /// <summary>
        /// Fills the routing combo box with the active or default routings passed in
        /// and selects the current routing.
        /// </summary>
        /// <param name="routingList">The routings available for this CO</param>
        /// <param name="currentRoutingId">The ID of the routing to select, or -1 for the default routing</param>
        public void GetAllRoutings(List<Routing> routingList, long currentRoutingId)
        {
            m_allRoutings = routingList;
            m_routingComboBox.Items.Clear();
            m_routingComboBox.Tag = m_allRoutings;
            int idx = -1;
            int itemToSelect = -1;

            // sort the list 
            routingList.Sort(delegate(Routing x, Routing y)
                {
                    return string.Compare(x.Name, y.Name, true, System.Globalization.CultureInfo.InvariantCulture);
                }
            );

            foreach (Routing r in routingList)
            {
                // Only active or default routings are listed. idx counts just the listed items, so
                // it stays equal to the combo box index. For example, sorted A (default,
                // inactive), b (active), c (inactive) gives items A=0 and b=1.
                if (r.IsActive || r.IsDefault)
                {

                    m_routingComboBox.Items.Add(r.Name);
                    idx++;
                    // An existing selection takes priority. If it is not among the listed
                    // routings, nothing is selected.
                    if (itemToSelect == -1 && m_selectedRouting != null && m_selectedRouting.Id == r.Id)
                    {
                        itemToSelect = idx;
                        SetUnanimousApprovalWidgets(r.ReqAllApproval);
                    }
                    else if (m_selectedRouting == null)
                    {
                        // With no prior selection, the first routing matching currentRoutingId is
                        // chosen, or the first default one when currentRoutingId is -1. Because
                        // m_selectedRouting is set on that first match, later items cannot replace
                        // it.
                        if (currentRoutingId == r.Id || ((currentRoutingId == -1) && r.IsDefault))
                        {
                            itemToSelect = idx;
                            SetUnanimousApprovalWidgets(r.ReqAllApproval);
                            m_selectedRouting = r;
                        }
                    }
                }
            }
            if(itemToSelect != -1)
            {
                // m_selectedRouting is already set at this point, so the SelectedIndexChanged
                // raised here returns early without refetching members.
                m_routingComboBox.SelectedItem = m_routingComboBox.Items[itemToSelect];
            }
        }

        public void GetRoutingMembersByRoutingId(long routingId)
        {
            RoutingMembers dataSet = m_CODataMgr.GetRoutingMembersByRoutingId(routingId);
            GetRoutingMembersById(dataSet.Members, dataSet.RoleDefs);
            // if this form is new then we need to update the grid
            m_allMembers = dataSet;
            RefreshData(m_allMembers);
        }
        
        public void GetChangeOrderMembersById(List<RoutingMember> changeOrderMembers, List<RoutingRoleDef> routingRoles)
        {
            // offset the dirty flag
            bool noMemberRows = true;
            List<RoutingDataForGrid> listForGrid = new List<RoutingDataForGrid>();


            // build helper dictionary to get access to role days
            Dictionary<long, RoutingRoleDef> lookUpTable = new Dictionary<long, RoutingRoleDef>();
            foreach (RoutingRoleDef roleDef in routingRoles)
            {
                // The same rules apply here: duplicate RoleIds throw on Add, and an undefined
                // member role throws on lookup.
                lookUpTable.Add(roleDef.RoleId, roleDef);
            }
            // build grid item data structure
            foreach (RoutingMember routingMember in changeOrderMembers)
            {
                if (routingMember.RoleIds != null && routingMember.RoleIds.Length >= 1)
                {
                    List<RoutingRoleDataForGrid> rolesDataList = new List<RoutingRoleDataForGrid>();
                    for (int j = 0; j < routingMember.RoleIds.Length; j++)
                    {
                        RoutingRoleDef rrd = lookUpTable[routingMember.RoleIds[j]];
                        RoutingRoleDataForGrid rdg = new RoutingRoleDataForGrid(rrd.RoleName, rrd.RoleId, rrd.EnableAdd, rrd.EnableDelete);
                        rolesDataList.Add(rdg);
                    }
                    RoutingDataForGrid rdalg = new RoutingDataForGrid(routingMember.UserName, routingMember.UserId, rolesDataList);
                    listForGrid.Add(rdalg);
                    noMemberRows = false;
                }
            }
            // When no member has roles, the previous rows stay in the grid.
            if (noMemberRows == false)
            {
                this.routingMemberGridControl.DataSource = listForGrid;
                this.ConfigureGrid(routingMemberGridView);
            }
        }


        /// <summary>
        /// Compares the routing members of the CO with the members of this control
        /// and builds the maps of roles to add and to delete.
        /// </summary>
        /// <param name="co">The change order whose routing members are compared</param>
        public void Save(ChangeOrder co)
        {
            // Returning here leaves the maps from any previous Save untouched.
            if (m_allMembers == null)
            {
                return;
            }
            // we need to reget the CO routing members and detect if any of the users / routings have changed
            // if so we issue us the association change functions to save out the change.
            // however if the changed routing has teh same name we wont issue the switch, because we
            // want to perserver the relationship to the workflow when ever possible
            // we need to compare against the workflow member

            RoutingMembers currentMembers = m_CODataMgr.GetRoutingMembersByChangeOrderId(co.Id);
            List<RoutingMember> currentList = new List<RoutingMember>(currentMembers.Members);
            List<RoutingMember> newDataList = new List<RoutingMember>(this.m_allMembers.Members);

            // build two stucture one of users to add roles to
            // and another of users to REMOVE roles to.
            List<RoutingRoleMap> addUserGroupsToAdd = new List<RoutingRoleMap>();
            List<RoutingRoleMap> removeUserRolesToDelete = new List<RoutingRoleMap>();
            bool userFound;
            // Each current member is matched by UserId against the edited list. Roles only in the
            // current list go to the remove list, and roles only in the edited list go to the add
            // list. For example, current user 7 with roles {1,2} and edited user 7 with roles
            // {2,3} gives remove {1} and add {3}.
            foreach (RoutingMember firstForCompare in currentList )
            {
                userFound = false;
                List<long> triagedUserRolesToAdd = new List<long>();
                List<long> triagedUserRolesToRemove = new List<long>();
                foreach (RoutingMember secondForCompare in newDataList)
                {
                    
                    if (secondForCompare.UserId  == firstForCompare.UserId)
                    {
                        userFound = true;
                        if (firstForCompare.RoleIds != null)
                        {
                            foreach (long first in firstForCompare.RoleIds)
                            {
                                Boolean roleAssociatedWithMember = false;
                                if (secondForCompare.RoleIds != null)
                                {
                                    foreach (long second in secondForCompare.RoleIds)
                                    {
                                        if (first == second)
                                        {
                                            roleAssociatedWithMember = true;
                                            break;
                                        }
                                    }
                                }
                                if (roleAssociatedWithMember == false)
                                {
                                    triagedUserRolesToRemove.Add(first);
                                }
                            }
                        }

                        if (secondForCompare.RoleIds != null)
                        {
                            foreach (long second in secondForCompare.RoleIds)
                            {
                                Boolean roleAssociatedWithMember = false;
                                if (firstForCompare.RoleIds != null)
                                {
                                    foreach (long first in firstForCompare.RoleIds)
                                    {
                                        if (first == second)
                                        {
                                            roleAssociatedWithMember = true;
                                            break;
                                        }
                                    }
                                }

                                if (roleAssociatedWithMember == false)
                                {
                                    triagedUserRolesToAdd.Add(second);
                                }
                            }
                        }
                    }
                }
                // A current member with no match in the edited list loses every role it had. For
                // example, user 9 with {4,5} yields a remove entry of {4,5} and no add entry.
                if (userFound == false)
                {
                    if (firstForCompare.RoleIds != null)
                    {
                        triagedUserRolesToRemove.AddRange(firstForCompare.RoleIds);
                    }
                    // since this user wasn't found in the second group we need to delete them
                }
                // Entries are made only for non-empty lists, so an unchanged member produces
                // nothing in either map.
                if (triagedUserRolesToAdd.Count > 0)
                {
                    RoutingRoleMap rdagToAdd = new RoutingRoleMap();
                    rdagToAdd.UserId = firstForCompare.UserId;
                    rdagToAdd.RoleIds = triagedUserRolesToAdd.ToArray();
                    addUserGroupsToAdd.Add(rdagToAdd);
                }
                if (triagedUserRolesToRemove.Count > 0)
                {
                    RoutingRoleMap rdagToRemove = new RoutingRoleMap();
                    rdagToRemove.UserId = firstForCompare.UserId;
                    rdagToRemove.RoleIds = triagedUserRolesToRemove.ToArray();
                    removeUserRolesToDelete.Add(rdagToRemove);
                }
                                
            }
            // finally create a RoutingRoleMap structure for the
            // second items that were missed
            foreach (RoutingMember secondForCompare in newDataList)
            {
                Boolean secondMemberFoundInRouting = false;
                foreach (RoutingMember firstForCompare in currentList)
                {
                    if (secondForCompare.UserId == firstForCompare.UserId)
                    {
                        secondMemberFoundInRouting = true;
                        break;
                    }
                }
                if (secondMemberFoundInRouting == false)
                {
                    RoutingRoleMap map = new RoutingRoleMap();
                    map.UserId = secondForCompare.UserId;
                    map.RoleIds = secondForCompare.RoleIds;
                    addUserGroupsToAdd.Add(map);
                }
       
            }
            // Both maps are replaced on each call, never merged, so AddMemberMap and
            // DeleteMemberMap always reflect the last Save only.
            m_addMap = addUserGroupsToAdd; 
            m_delMap = removeUserRolesToDelete;
        }

         /// <summary>
         /// Marks this tab as clean.
         /// </summary>
        public void RoutingHasSaved()
        {
            // Only the dirty flag is cleared, and the add and delete maps keep their last
            // contents.
            m_blnDirty = false;
        }
    }
}
