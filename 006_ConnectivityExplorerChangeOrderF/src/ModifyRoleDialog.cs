/*
 * Lets the user edit a role membership list. The left grid is bound to the all-roles list and the
 * right grid to the member list, both the lists passed to the constructor. Add copies the focused
 * available role into the member list in RoleId order, and Delete removes the focused member; each
 * then refreshes the right grid. Focus and row-change events on each grid recompute that grid's
 * button from the role's Addable or Removable flag, and each configure method disables the other
 * grid's button. Edits go into the caller's own list object, which MemberRoles returns.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;

using System.Windows.Forms;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Connectivity.Common;

namespace Connectivity.Explorer.ChangeOrderFW
{
    public class ModifyRoleDialog : ExplorerDialog
    {
        private Button addButton;
        private Button deleteButton;
        private Button okButton;
        
        private Button cancelButton;

        private Button helpButton;
        private Label availableRolesLabel;
        private Label selectedRolesLabel;

        private DevExpress.XtraGrid.GridControl availableRolesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView availableRolesGridView;
        private DevExpress.XtraGrid.GridControl selectedRolesGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView selectedRolesGridView;

        private System.ComponentModel.Container components = null;

        /// <summary>
        /// Assigned the caller's list in the first constructor, not a copy, so Add and Delete
        /// change that list and the grid bound to it.
        /// </summary>
        private List<RoutingRoleDataForGrid> m_memberRolesLocal = new List<RoutingRoleDataForGrid>();
        private List<RoutingRoleDataForGrid> m_allRolesLocal = new List<RoutingRoleDataForGrid>();

        /// <summary>
        /// Scratch results of the configure methods; each run sets them to true before the role
        /// checks.
        /// </summary>
        private bool m_enableAdd = true;
        private bool m_enableDelete = true;

        public ModifyRoleDialog(List<RoutingRoleDataForGrid> memberRoles, List<RoutingRoleDataForGrid> allRoles)
        {
            InitializeComponent();

            m_memberRolesLocal = memberRoles;
            m_allRolesLocal = allRoles;
            SetDataSource(m_memberRolesLocal, m_allRolesLocal);
            
            // Both buttons start disabled until a grid gets focus or its focused row changes.
            deleteButton.Enabled = false;
            addButton.Enabled = false;

            this.Text = Resource.IDS_MODIFYROLEDIALOG_TITLE;

            this.availableRolesGridView.GotFocus += new EventHandler(alvailableRolesGridView_GotFocus);
            this.availableRolesGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(availableRolesGridView_FocusedRowChanged);

            this.selectedRolesGridView.GotFocus += new EventHandler(selectedRolesGridView_GotFocus);
            this.selectedRolesGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(selectedRolesGridView_FocusedRowChanged);
        }

        /// <summary>
        /// Binds no data and hooks no grid focus or row events, so ConfigureAddButton and
        /// ConfigureDeleteButton never run for this instance.
        /// </summary>
        public ModifyRoleDialog()
        {
            InitializeComponent();

            this.Text = Resource.IDS_MODIFYROLEDIALOG_TITLE;
        }

        /// <summary>
        /// The same list object passed as memberRoles, including every add and delete made while
        /// the dialog was open.
        /// </summary>
        public List<RoutingRoleDataForGrid> MemberRoles
        {
            get { return m_memberRolesLocal; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModifyRoleDialog));
            this.availableRolesLabel = new System.Windows.Forms.Label();
            this.selectedRolesLabel = new System.Windows.Forms.Label();
            this.availableRolesGridControl = new DevExpress.XtraGrid.GridControl();
            this.availableRolesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.selectedRolesGridControl = new DevExpress.XtraGrid.GridControl();
            this.selectedRolesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.addButton = new System.Windows.Forms.Button();
            this.deleteButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.availableRolesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableRolesGridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // availableRolesLabel
            // 
            resources.ApplyResources(this.availableRolesLabel, "availableRolesLabel");
            this.availableRolesLabel.Name = "availableRolesLabel";
            this.m_helpProviderDialog.SetShowHelp(this.availableRolesLabel, ((bool)(resources.GetObject("availableRolesLabel.ShowHelp"))));
            // 
            // selectedRolesLabel
            // 
            resources.ApplyResources(this.selectedRolesLabel, "selectedRolesLabel");
            this.selectedRolesLabel.Name = "selectedRolesLabel";
            this.m_helpProviderDialog.SetShowHelp(this.selectedRolesLabel, ((bool)(resources.GetObject("selectedRolesLabel.ShowHelp"))));
            // 
            // availableRolesGridControl
            // 
            this.availableRolesGridControl.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.availableRolesGridControl, "availableRolesGridControl");
            this.availableRolesGridControl.MainView = this.availableRolesGridView;
            this.availableRolesGridControl.Name = "availableRolesGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.availableRolesGridControl, ((bool)(resources.GetObject("availableRolesGridControl.ShowHelp"))));
            this.availableRolesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.availableRolesGridView});
            // 
            // availableRolesGridView
            // 
            this.availableRolesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1});
            this.availableRolesGridView.GridControl = this.availableRolesGridControl;
            resources.ApplyResources(this.availableRolesGridView, "availableRolesGridView");
            this.availableRolesGridView.Name = "availableRolesGridView";
            this.availableRolesGridView.OptionsBehavior.Editable = false;
            this.availableRolesGridView.OptionsView.ShowColumnHeaders = false;
            this.availableRolesGridView.OptionsView.ShowGroupPanel = false;
            this.availableRolesGridView.OptionsView.ShowIndicator = false;
            // 
            // selectedRolesGridControl
            // 
            this.selectedRolesGridControl.EmbeddedNavigator.Name = "";
            resources.ApplyResources(this.selectedRolesGridControl, "selectedRolesGridControl");
            this.selectedRolesGridControl.MainView = this.selectedRolesGridView;
            this.selectedRolesGridControl.Name = "selectedRolesGridControl";
            this.m_helpProviderDialog.SetShowHelp(this.selectedRolesGridControl, ((bool)(resources.GetObject("selectedRolesGridControl.ShowHelp"))));
            this.selectedRolesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.selectedRolesGridView});
            // 
            // selectedRolesGridView
            // 
            this.selectedRolesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2});
            this.selectedRolesGridView.GridControl = this.selectedRolesGridControl;
            resources.ApplyResources(this.selectedRolesGridView, "selectedRolesGridView");
            this.selectedRolesGridView.Name = "selectedRolesGridView";
            this.selectedRolesGridView.OptionsBehavior.Editable = false;
            this.selectedRolesGridView.OptionsView.ShowColumnHeaders = false;
            this.selectedRolesGridView.OptionsView.ShowGroupPanel = false;
            this.selectedRolesGridView.OptionsView.ShowIndicator = false;
            // 
            // addButton
            // 
            resources.ApplyResources(this.addButton, "addButton");
            this.addButton.Name = "addButton";
            this.m_helpProviderDialog.SetShowHelp(this.addButton, ((bool)(resources.GetObject("addButton.ShowHelp"))));
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // deleteButton
            // 
            resources.ApplyResources(this.deleteButton, "deleteButton");
            this.deleteButton.Name = "deleteButton";
            this.m_helpProviderDialog.SetShowHelp(this.deleteButton, ((bool)(resources.GetObject("deleteButton.ShowHelp"))));
            this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.Name = "okButton";
            this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.cancelButton, "cancelButton");
            this.cancelButton.Name = "cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // helpButton
            // 
            resources.ApplyResources(this.helpButton, "helpButton");
            this.helpButton.Name = "helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
            this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
            // 
            // gridColumn1
            // 
            resources.ApplyResources(this.gridColumn1, "gridColumn1");
            this.gridColumn1.FieldName = "RoleName";
            this.gridColumn1.Name = "gridColumn1";
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "RoleName";
            this.gridColumn2.Name = "gridColumn2";
            // 
            // ModifyRoleDialog
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.cancelButton;
            this.Controls.Add(this.availableRolesGridControl);
            this.Controls.Add(this.selectedRolesGridControl);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.deleteButton);
            this.Controls.Add(this.addButton);
            this.Controls.Add(this.selectedRolesLabel);
            this.Controls.Add(this.availableRolesLabel);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_pscomodifyroleref.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ModifyRoleDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            ((System.ComponentModel.ISupportInitialize)(this.availableRolesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.availableRolesGridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.selectedRolesGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void addButton_Click(object sender, EventArgs e)
        {
            string roleName = string.Empty;
            // Acts only when exactly one row is selected; the role is found by display name in the
            // all-roles list and the first name match is used.
            if (availableRolesGridView.SelectedRowsCount == 1)
            {
                roleName = availableRolesGridView.GetRowCellValue(availableRolesGridView.FocusedRowHandle, availableRolesGridView.Columns["RoleName"]).ToString();

                foreach (RoutingRoleDataForGrid roleData in m_allRolesLocal)
                {
                    if (roleName == roleData.RoleName)
                    {
                        bool bFind = false;
                        // Inserts before the first member with a larger RoleId, so a list sorted
                        // by RoleId stays sorted: members 2, 5, 9 plus role 6 inserts at index 2,
                        // giving 2, 5, 6, 9. With no larger RoleId the role is appended.
                        for (int i = 0; i < m_memberRolesLocal.Count; i++)
                        {
                            RoutingRoleDataForGrid member = m_memberRolesLocal[i];
                            if (roleData.RoleId < member.RoleId)
                            {
                                bFind = true;
                                m_memberRolesLocal.Insert(i, roleData);
                                break;
                            }
                        }

                        if (!bFind)
                            m_memberRolesLocal.Add(roleData);
                        
                        // This method does not check membership itself; disabling Add here, and
                        // ConfigureAddButton disabling it for roles already present, keep one role
                        // from being added twice.
                        addButton.Enabled = false;
                        selectedRolesGridControl.RefreshDataSource();

                        return;
                    }
                }
            }
        }

        private void deleteButton_Click(object sender, EventArgs e)
        {
            string roleName = string.Empty;
            if (selectedRolesGridView.SelectedRowsCount == 1)
            {
                roleName = selectedRolesGridView.GetRowCellValue(selectedRolesGridView.FocusedRowHandle, selectedRolesGridView.Columns["RoleName"]).ToString();

                foreach (RoutingRoleDataForGrid roleData in m_memberRolesLocal)
                {
                    if (roleName == roleData.RoleName)
                    {
                        // The break right after Remove is required, because continuing a foreach
                        // over a list that was just modified throws InvalidOperationException.
                        m_memberRolesLocal.Remove(roleData);
                        selectedRolesGridControl.RefreshDataSource();
                        break;
                    }
                }

                // Disable first, then let ConfigureDeleteButton re-enable it from the newly
                // focused row; with one role left it skips that branch, so the button stays
                // disabled.
                deleteButton.Enabled = false;
                ConfigureDeleteButton();
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
            // The member list was already changed in place by Add and Delete, so nothing is copied
            // back here.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // DialogResult comes from the button's designer setting; list edits made so far stay
            // in the caller's list.
            this.Close();
        }

        private void helpButton_Click(object sender, EventArgs e)
        {
            ShowHelp();
        }

        private void availableRolesGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ConfigureAddButton();
        }

        private void selectedRolesGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            ConfigureDeleteButton();
        }

        /// <summary>
        /// Rerunning the check on focus makes the button match the row already focused when the
        /// user moves between grids.
        /// </summary>
        private void alvailableRolesGridView_GotFocus(object sender, EventArgs e)
        {
            ConfigureAddButton();
        }

        private void selectedRolesGridView_GotFocus(object sender, EventArgs e)
        {
            ConfigureDeleteButton();
        }

        private void SetDataSource(List<RoutingRoleDataForGrid> memberRoles, List<RoutingRoleDataForGrid> allRoles)
        {
            selectedRolesGridControl.DataSource = memberRoles;
            availableRolesGridControl.DataSource = allRoles;
        }

        /// <summary>
        /// Add is enabled when the focused available role is Addable and no member has the same
        /// name; a name missing from the all-roles list leaves it enabled. With an empty grid the
        /// Add state is left as it was. Delete is always disabled at the end.
        /// </summary>
        private void ConfigureAddButton()
        {
            if (availableRolesGridView.RowCount > 0)
            {
                m_enableAdd = true;
                string roleName = availableRolesGridView.GetRowCellValue(availableRolesGridView.FocusedRowHandle, availableRolesGridView.Columns["RoleName"]).ToString();

                foreach (RoutingRoleDataForGrid roleData in m_allRolesLocal)
                {
                    if (roleName != roleData.RoleName)
                        continue;
                    else
                    {
                        m_enableAdd = roleData.Addable;

                        foreach (RoutingRoleDataForGrid member in m_memberRolesLocal)
                        {
                            if (roleName == member.RoleName)
                            {
                                m_enableAdd = false;
                                break;
                            }
                        }
                        // Only the first all-roles entry with the focused name is checked.
                        break;
                    }
                }
                addButton.Enabled = m_enableAdd;
            }

            deleteButton.Enabled = false;
        }

        /// <summary>
        /// Needs more than one member row, so the last remaining role is never offered for
        /// deletion; with one or none the Delete state is left unchanged. The loop does not stop at
        /// a match, so with duplicate names the last member's Removable flag decides. Add is always
        /// disabled at the end.
        /// </summary>
        private void ConfigureDeleteButton()
        {
            if (selectedRolesGridView.RowCount > 1)
            {
                m_enableDelete = true;
                string roleName = selectedRolesGridView.GetRowCellValue(selectedRolesGridView.FocusedRowHandle, selectedRolesGridView.Columns["RoleName"]).ToString();

                foreach (RoutingRoleDataForGrid roleData in m_memberRolesLocal)
                {
                    if (roleName == roleData.RoleName)
                        m_enableDelete = roleData.Removable;
                }

                deleteButton.Enabled = m_enableDelete;
            }

            addButton.Enabled = false;
        }
    }
}
