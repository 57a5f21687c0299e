/*
 * Runs a modal dialog that either creates a new routing or edits the members and approval rule of
 * an existing one. It changes the Routing object passed to the constructor in place, and keeps a
 * clone as a backup. Mode must be set before the form loads, because Load uses it to decide
 * whether the name is locked and whether existing members are fetched. Done first checks the name,
 * then turns the edit control's added and deleted members into RoutingRoleMap lists and checks
 * them with the change order manager. It then either creates the routing and copies the server's
 * values back, or sends the member deltas and any approval change. Cancel restores the caller's
 * object from the backup in edit mode.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using VDF = Autodesk.DataManagement.Client.Framework;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    public class AdminEditRoutingForm : ExplorerDialog
    {
        private System.Windows.Forms.Button m_helpBtn;
        private System.Windows.Forms.Button m_cancelBtn;
        private System.Windows.Forms.Button m_doneBtn;
        private Button m_settingsBtn;
        private System.Windows.Forms.TextBox m_NameTextEdit;
        private System.Windows.Forms.Label label1;
        private EditRoutingControl editRoutingControl1;

        private System.ComponentModel.Container components = null;

        private ChangeOrderMgr m_coMgr;
        private RoutingMode m_addOrEdit;
        /// <summary>
        /// The caller's routing object; the settings button, Done and Cancel all write to it
        /// directly, so the caller sees those changes.
        /// </summary>
        private Routing m_currentRouting;
        /// <summary>
        /// A clone taken before any edit; in edit mode it is used to spot a changed approval flag
        /// and to restore the object on cancel.
        /// </summary>
        private Routing m_backupRouting;

        /// <summary>
        /// Read in AdminEditRoutingForm_Load and m_doneBtn_Click, so it has to be set before the
        /// dialog is shown.
        /// </summary>
        public RoutingMode Mode { set { m_addOrEdit = value; } get { return m_addOrEdit; } }

        public AdminEditRoutingForm(Routing currentRouting) : base()
        {
            InitializeComponent();

            m_currentRouting = currentRouting;
            m_coMgr = ChangeOrderMgr.Instance;
            m_backupRouting = (Routing)currentRouting.Clone();
        }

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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdminEditRoutingForm));
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.m_cancelBtn = new System.Windows.Forms.Button();
            this.m_doneBtn = new System.Windows.Forms.Button();
            this.m_settingsBtn = new System.Windows.Forms.Button();
            this.m_NameTextEdit = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.editRoutingControl1 = new Connectivity.Explorer.ChangeOrderFW.EditRoutingControl();
            this.SuspendLayout();
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Name = "m_cancelBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
            this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
            // 
            // m_doneBtn
            // 
            resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
            this.m_doneBtn.Name = "m_doneBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_doneBtn, ((bool)(resources.GetObject("m_doneBtn.ShowHelp"))));
            this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
            // 
            // m_settingsBtn
            // 
            resources.ApplyResources(this.m_settingsBtn, "m_settingsBtn");
            this.m_settingsBtn.Name = "m_settingsBtn";
            this.m_helpProviderDialog.SetShowHelp(this.m_settingsBtn, ((bool)(resources.GetObject("m_settingsBtn.ShowHelp"))));
            this.m_settingsBtn.Click += new System.EventHandler(this.m_settingsBtn_Click);
            // 
            // m_NameTextEdit
            // 
            resources.ApplyResources(this.m_NameTextEdit, "m_NameTextEdit");
            this.m_NameTextEdit.Name = "m_NameTextEdit";
            this.m_helpProviderDialog.SetShowHelp(this.m_NameTextEdit, ((bool)(resources.GetObject("m_NameTextEdit.ShowHelp"))));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
            // 
            // editRoutingControl1
            // 
            resources.ApplyResources(this.editRoutingControl1, "editRoutingControl1");
            this.editRoutingControl1.Name = "editRoutingControl1";
            this.editRoutingControl1.RoutingMembers = null;
            this.m_helpProviderDialog.SetShowHelp(this.editRoutingControl1, ((bool)(resources.GetObject("editRoutingControl1.ShowHelp"))));
            // 
            // AdminEditRoutingForm
            // 
            this.AcceptButton = this.m_doneBtn;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_helpBtn);
            this.Controls.Add(this.m_cancelBtn);
            this.Controls.Add(this.m_doneBtn);
            this.Controls.Add(this.m_settingsBtn);
            this.Controls.Add(this.editRoutingControl1);
            this.Controls.Add(this.m_NameTextEdit);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_pscoadmineditroutingref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AdminEditRoutingForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.AdminEditRoutingForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #region event handlers

        /// <summary>
        /// The choice only changes m_currentRouting in memory. In add mode it is passed to
        /// AddRouting; in edit mode it is saved on Done only if it differs from m_backupRouting.
        /// </summary>
        private void m_settingsBtn_Click(object sender, EventArgs e)
        {
            RoutingSettingsDialog dlg = new RoutingSettingsDialog();
            dlg.IsUnanimous = m_currentRouting.ReqAllApproval;

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                m_currentRouting.ReqAllApproval = dlg.IsUnanimous;
            }
        }

        private void m_doneBtn_Click(object sender, EventArgs e)
        {
            Routing newAddedRouting = null;

            try
            {
                // A name that is empty or only whitespace is rejected and the dialog stays open.
                if (m_NameTextEdit.Text.Trim().Length <= 0)
                {
                    VDF.Forms.Library.ShowError(ChangeOrderFW.Resource.IDS_NO_ROUTINGNAME_MSG, Resource.IDS_ROUTINGERROR_MSG_TITLE);
                    return;
                }

                // A name that contains any of these characters is rejected; for example "A/B"
                // gives index 1 and shows the error.
                char[] charArray = new char[] { '\"', '/', '?', '<', '>', '\\', ':', '*', '|' };
                int index = m_NameTextEdit.Text.IndexOfAny(charArray);
                if (index != -1)
                {
                    VDF.Forms.Library.ShowError(ChangeOrderFW.Resource.IDS_ROUTINGNAME_ILLEGAL, Resource.IDS_ROUTINGERROR_MSG_TITLE);
                    return;
                }

                // Called before AddMembers and DeleteMembers are read below.
                this.editRoutingControl1.UpdateMembersAndRoles();

                // RefreshCache is a delegate that may be unassigned; it is invoked before
                // ItemEnabled is read in the role checks below.
                if (ItemCOUIEnablementCache.Instance.RefreshCache != null)
                {
                    ItemCOUIEnablementCache.Instance.RefreshCache(true);
                }

                if (m_addOrEdit == RoutingMode.ADD_ROUTING_MODE)
                {
                    // Add mode: each entry in AddMembers becomes a map of one user id and that
                    // user's role ids, in grid order.
                    Dictionary<long, RoutingDataForGrid> routingUserData = this.editRoutingControl1.AddMembers;
                    List<RoutingRoleMap> routingRoleMappings = new List<RoutingRoleMap>(routingUserData.Count);
                    foreach (long userId in routingUserData.Keys)
                    {
                        RoutingDataForGrid data = routingUserData[userId];
                        RoutingRoleMap rolemap = new RoutingRoleMap();
                        rolemap.UserId = data.UserId;
                        rolemap.RoleIds = new long[data.RoleData.Count];
                        for (int i = 0; i < data.RoleData.Count; i++)
                        {
                            rolemap.RoleIds[i] = data.RoleData[i].RoleId;
                        }
                        routingRoleMappings.Add(rolemap);
                    }
                    if (routingRoleMappings.Count != 0)
                    {
                        // The routing id is -1 because the routing does not exist yet. A failed
                        // check blocks only when ItemEnabled is true and the user does not answer
                        // Yes; in that case Done returns and the dialog stays open.
                        bool isValid = m_coMgr.IsUserAllowedInRole(-1, routingRoleMappings);
                        if (!isValid && ItemCOUIEnablementCache.Instance.ItemEnabled &&
                            DialogResult.Yes != Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(
                                ChangeOrderFW.Resource.userNotAppropriateWarning,
                                ChangeOrderFW.Resource.IDS_MESSAGE_WARNING,
                                Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoButton))
                        {
                            return;
                        }
                    }

                    // Called even when no members were added, with an empty mapping list.
                    newAddedRouting = m_coMgr.AddRouting(m_NameTextEdit.Text, m_currentRouting.ReqAllApproval, routingRoleMappings);
                    // Keep the original object by reset the value of routing
                    m_currentRouting.Id = newAddedRouting.Id;
                    m_currentRouting.IsActive = newAddedRouting.IsActive;
                    m_currentRouting.IsDefault = newAddedRouting.IsDefault;
                    m_currentRouting.Name = newAddedRouting.Name;
                }
                else
                {
                    // update the routing
                    List<RoutingRoleMap> addedRoutingRoleMaps = new List<RoutingRoleMap>(this.editRoutingControl1.AddMembers.Count);
                    // Edit mode builds two delta lists from the control's AddMembers and
                    // DeleteMembers dictionaries, one map per user.
                    List<RoutingRoleMap> deletedRoutingRoleMaps = new List<RoutingRoleMap>(this.editRoutingControl1.DeleteMembers.Count);
                    Dictionary<long, RoutingDataForGrid> addedRoutingUserData = this.editRoutingControl1.AddMembers;
                    foreach (long userId in addedRoutingUserData.Keys)
                    {
                        RoutingDataForGrid data = addedRoutingUserData[userId];
                        RoutingRoleMap rolemap = new RoutingRoleMap();
                        rolemap.UserId = data.UserId;
                        rolemap.RoleIds = new long[data.RoleData.Count];
                        for (int i = 0; i < data.RoleData.Count; i++)
                        {
                            rolemap.RoleIds[i] = data.RoleData[i].RoleId;
                        }
                        addedRoutingRoleMaps.Add(rolemap);
                    }

                    Dictionary<long, RoutingDataForGrid> deletedRoutingUserData = this.editRoutingControl1.DeleteMembers;
                    foreach (long userId in deletedRoutingUserData.Keys)
                    {
                        RoutingDataForGrid data = deletedRoutingUserData[userId];
                        RoutingRoleMap rolemap = new RoutingRoleMap();
                        rolemap.UserId = data.UserId;
                        rolemap.RoleIds = new long[data.RoleData.Count];
                        for (int i = 0; i < data.RoleData.Count; i++)
                        {
                            rolemap.RoleIds[i] = data.RoleData[i].RoleId;
                        }
                        deletedRoutingRoleMaps.Add(rolemap);
                    }

                    // If there are no member deltas, the member check and the server call are both
                    // skipped.
                    if (addedRoutingRoleMaps.Count != 0 || deletedRoutingRoleMaps.Count != 0)
                    {
                        // calculate the final list
                        Dictionary<long, RoutingRoleMap> finalRoutingRoleDict = new Dictionary<long, RoutingRoleMap>();
                        // Seeds the merged view with the members currently held by the control,
                        // keyed by user id.
                        foreach (RoutingMember member in this.editRoutingControl1.RoutingMembers.Members)
                        {
                            RoutingRoleMap rolemap = new RoutingRoleMap();
                            rolemap.UserId = member.UserId;
                            rolemap.RoleIds = member.RoleIds;
                            finalRoutingRoleDict[rolemap.UserId] = rolemap;
                        }

                        // apply the added rolemaps
                        foreach (RoutingRoleMap rolemap in addedRoutingRoleMaps)
                        {
                            // Added roles are appended to a member's existing roles without
                            // removing duplicates: for example {1,2} plus {2,3} gives {1,2,2,3}.
                            if (finalRoutingRoleDict.ContainsKey(rolemap.UserId))
                            {
                                RoutingRoleMap tmpRolemap = finalRoutingRoleDict[rolemap.UserId];
                                List<long> tmpRoleids = new List<long>(tmpRolemap.RoleIds);
                                tmpRoleids.AddRange(rolemap.RoleIds);
                                tmpRolemap.RoleIds = tmpRoleids.ToArray();
                            }
                            else
                            {
                                finalRoutingRoleDict[rolemap.UserId] = rolemap;
                            }
                        }

                        // apply the deleted rolemaps
                        foreach (RoutingRoleMap rolemap in deletedRoutingRoleMaps)
                        {
                            // List.Remove drops only the first match, so {1,2,2,3} minus {2} gives
                            // {1,2,3}. Users not in the merged view are ignored, and a user left
                            // with no roles stays in the dictionary.
                            if (finalRoutingRoleDict.ContainsKey(rolemap.UserId))
                            {
                                RoutingRoleMap tmpRolemap = finalRoutingRoleDict[rolemap.UserId];
                                List<long> tmpRoleids = new List<long>(tmpRolemap.RoleIds);
                                foreach (long roleid in rolemap.RoleIds)
                                {
                                    tmpRoleids.Remove(roleid);
                                }
                                tmpRolemap.RoleIds = tmpRoleids.ToArray();
                            }
                        }


                        // The merged list is used only to check the result; the server receives
                        // only the deltas, through AlterRoutingMembers.
                        if (finalRoutingRoleDict.Count > 0)
                        {
                            List<RoutingRoleMap> finalRoutingRoleMaps = new List<RoutingRoleMap>(finalRoutingRoleDict.Values);
                            bool isValid = m_coMgr.IsUserAllowedInRole(m_currentRouting.Id, finalRoutingRoleMaps);
                            if (!isValid && ItemCOUIEnablementCache.Instance.ItemEnabled &&
                                DialogResult.Yes != Autodesk.DataManagement.Client.Framework.Forms.Library.ShowMessage(
                                    ChangeOrderFW.Resource.userNotAppropriateWarning,
                                    ChangeOrderFW.Resource.IDS_MESSAGE_WARNING,
                                    Autodesk.DataManagement.Client.Framework.Forms.Currency.ButtonConfiguration.YesNoButton))
                            {
                                return;
                            }
                        }

                        // Sends the added and deleted role maps for the existing routing id.
                        m_coMgr.AlterRoutingMembers(m_currentRouting.Id, addedRoutingRoleMaps, deletedRoutingRoleMaps);
                    }

                    // The approval flag goes in a separate call, and only when it differs from the
                    // value the dialog opened with.
                    if (m_currentRouting.ReqAllApproval != m_backupRouting.ReqAllApproval)
                    {
                        m_coMgr.UpdateRouting(m_currentRouting.Id, m_currentRouting.ReqAllApproval, m_currentRouting.IsActive);
                    }
                }

                // Setting DialogResult to OK closes the modal dialog and reports success to the
                // caller.
                editRoutingControl1.Clear();
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                string sErrorCode = Autodesk.DataManagement.Client.Framework.Library.ExceptionParser.GetErrorCode(ex).Trim();
                Workflow workflow = null;
                try
                {
                    workflow = COServices.Instance.GetDefaultWorkflow(ConnectionManager.Instance.Connection);
                }
                catch (Exception)
                {
                }
                // Any failure in the checks or server calls is shown to the user and the dialog
                // stays open.
                VDF.Forms.Library.ShowError(ex);
            }
        }

        /// <summary>
        /// The button's DialogResult is Cancel. In add mode the caller's object is not restored, so
        /// a changed approval flag stays on it.
        /// </summary>
        private void m_cancelBtn_Click(object sender, EventArgs e)
        {
            if (m_addOrEdit == RoutingMode.EDIT_ROUTING_MODE)
            {
                // reset the currentRoute
                m_currentRouting.Name = m_backupRouting.Name;
                m_currentRouting.Id = m_backupRouting.Id;
                m_currentRouting.IsActive = m_backupRouting.IsActive;
                m_currentRouting.IsDefault = m_backupRouting.IsDefault;
                m_currentRouting.IsInUse = m_backupRouting.IsInUse;
                m_currentRouting.ReqAllApproval = m_backupRouting.ReqAllApproval;
            }

            editRoutingControl1.Clear();
            Close();
        }

        private void m_helpBtn_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        /// <summary>
        /// The mode is passed to the control before its data is set. In edit mode the name is
        /// locked, because Done never sends a name change for an existing routing; add mode passes
        /// null as the existing member list.
        /// </summary>
        private void AdminEditRoutingForm_Load(object sender, EventArgs e)
        {
            editRoutingControl1.Mode = m_addOrEdit;

            if (m_addOrEdit == RoutingMode.EDIT_ROUTING_MODE)
            {
                m_NameTextEdit.Enabled = false;
                m_NameTextEdit.Text = m_currentRouting.Name;

                editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_coMgr.GetRoutingMembersByRoutingId(m_currentRouting.Id));
            }
            else
            {
                editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), null);
            }
        }

        #endregion
    }
}
