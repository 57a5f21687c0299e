/*
 * Lets an administrator pick the default change order workflow from a drop-down. Initialize
 * fetches the active workflows from the change order service, and PopulateWorkflowGroup binds the
 * two with recognised names to the combo box and selects the current default. When the user
 * changes the selection, the chosen id is sent back to the service as the new default. If the
 * service rejects it, the previous selection is put back. m_bIgnoreWorkflowChanged is raised
 * whenever the control changes the selection itself, so those changes are not saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Connectivity.Services.ChangeOrder;
using Autodesk.DataManagement.Client.Framework.Forms;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Autodesk.Connectivity.WebServices;
using ChangeOrderService = Connectivity.Services.ChangeOrder.COServices;

namespace Connectivity.Explorer.ChangeOrderFW.Admin.Controls
{
    public class ChangeOrderWorkflowDefinitionControl : UserControl, IAdminInitializer
    {
        /// <summary>
        /// True while code, not the user, is changing the combo box. The selection handler returns
        /// at once while it is set, so binding or restoring a value never calls SetDefaultWorkflow.
        /// </summary>
        private bool m_bIgnoreWorkflowChanged = false;
        private List<Workflow> m_allActiveWorkflows;
        /// <summary>
        /// Holds the last default that was loaded or saved without error. A failed save rolls back
        /// to it.
        /// </summary>
        private long m_originalWorkflowId; // Workflow id before changing by user.
        private IContainer components = null;
        private ComboBox m_workflowComboBox;
        private Label m_workflowLabel;

        /// <summary>
        /// ChangeOrder workflow definition. Allow configure default workflow for change order.
        /// </summary>
        public ChangeOrderWorkflowDefinitionControl()
        {
            InitializeComponent();
        }

        #region IAdminInitializer Members

        /// <summary>
        /// Initializer of ChangeOrderWorkflowDefinitionControl.
        /// </summary>
        /// <param name="rightsType"></param>
        /// <returns></returns>
        public bool Initialize(AdminToolRightsTypeEnum rightsType)
        {
            try
            {
                // Binding the table and setting SelectedValue in PopulateWorkflowGroup both raise
                // SelectedIndexChanged, so the flag must be up before the call.
                m_bIgnoreWorkflowChanged = true;
                m_allActiveWorkflows = ChangeOrderService.Instance.GetAllActiveWorkflows(ConnectionManager.Instance.Connection);
                //Populate data
                PopulateWorkflowGroup();
                m_bIgnoreWorkflowChanged = false;
            }
            catch (Exception ex)
            {
                // A failed load leaves the list unusable, so the combo box is disabled. The flag
                // is lowered so it is not left stuck, and false reports the failure to the caller.
                m_workflowComboBox.Enabled = false;
                m_bIgnoreWorkflowChanged = false;
                Library.ShowError(ex, null);
                return false;
            }
            return true;
        }
        #endregion IAdminInitializer Members

        #region private Functions.

        //on workflow selection change  change the default workflow
        private void m_workflowComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bIgnoreWorkflowChanged)
                return;
            try
            {
                long selectedWorkflowId = 0;
                // The value comes from the Int64 "Id" column of the bound table, so it unboxes
                // directly to long.
                selectedWorkflowId = (long)m_workflowComboBox.SelectedValue;
                // The service is called only for an id that is among the active workflows loaded
                // in Initialize.
                foreach (Workflow wfData in m_allActiveWorkflows)
                {
                    if (wfData.Id == selectedWorkflowId)
                    {
                        // Update the default workflow.
                        ChangeOrderService.Instance.SetDefaultWorkflow(ConnectionManager.Instance.Connection, selectedWorkflowId);
                        // This is updated only after SetDefaultWorkflow returns, so a later
                        // rollback goes back to the last accepted value.
                        m_originalWorkflowId = selectedWorkflowId;
                    }
                }
            }
            catch (VaultServiceErrorException serviceError)
            { // Notify the user and restore the previous selection.
                Library.ShowError(serviceError, null);
                // Putting back the old value raises the selection event again. The flag stops that
                // second event from saving again.
                m_bIgnoreWorkflowChanged = true;
                m_workflowComboBox.SelectedValue = m_originalWorkflowId;
                m_bIgnoreWorkflowChanged = false;
            }
        }

        /// <summary>
        /// Add data to m_workflowComboBox.
        /// </summary>
        private void PopulateWorkflowGroup()
        {
            DataTable dataTable = MakeWorkflowDataTable();
            // Stays 0 if no active workflow is flagged as default.
            long defaultId = 0;
            // The default id is taken from any active workflow, even one whose name matches
            // neither branch and so is not shown in the list.
            foreach (Workflow wfData in m_allActiveWorkflows)
            {
                // Add workflow change order and change order checker
                if (wfData.Name == "PS7 Change Order")
                {
                    DataRow workflowRow = dataTable.NewRow();
                    // The visible text comes from a resource string, not the server name. Only the
                    // Id links the row back to the workflow.
                    workflowRow[0] = Resource.IDS_STANDARD_WORKFLOW;
                    workflowRow[1] = wfData.Id;
                    dataTable.Rows.Add(workflowRow);
                }
                else if (wfData.Name == "PS7 Change Order Checker")
                {
                    DataRow workflowRow = dataTable.NewRow();
                    workflowRow[0] = Resource.IDS_CHECK_WORKFLOW;
                    workflowRow[1] = wfData.Id;
                    dataTable.Rows.Add(workflowRow);
                }
                if (wfData.IsDefault)
                {
                    defaultId = wfData.Id;
                    m_originalWorkflowId = wfData.Id;
                }
            }

            // DisplayMember and ValueMember are set before SelectedValue, so the value lookup uses
            // the "Id" column.
            m_workflowComboBox.DataSource = dataTable;
            m_workflowComboBox.DisplayMember = "Name";
            m_workflowComboBox.ValueMember = "Id";
            m_workflowComboBox.SelectedValue = defaultId; // Set default workflow.
        }

        /// <summary>
        /// Make data table.
        /// </summary>
        /// <returns></returns>
        private DataTable MakeWorkflowDataTable()
        {
            // Two columns: "Name" (string) for display and "Id" (Int64), which is the primary key.
            // Adding a second row with the same Id throws a ConstraintException.
            DataTable dataTable = new DataTable();
            DataColumn column;
            // Create new DataColumns, set DataType, ColumnName and add to DataTable.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Name";
            dataTable.Columns.Add(column);
            // Create second column.
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.Int64");
            column.ColumnName = "Id";
            dataTable.Columns.Add(column);
            // Make the ID column the primary key column.
            DataColumn[] PrimaryKeyColumns = new DataColumn[1];
            PrimaryKeyColumns[0] = column;
            dataTable.PrimaryKey = PrimaryKeyColumns;
            return dataTable;
        }

        #endregion private Functions.

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the combo box and label from resources and wires the selection handler. The
        /// handler is live from construction, before Initialize runs.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ChangeOrderWorkflowDefinitionControl));
            this.m_workflowComboBox = new ComboBox();
            this.m_workflowLabel = new Label();
            this.SuspendLayout();
            // 
            // m_workflowComboBox
            // 
            resources.ApplyResources(this.m_workflowComboBox, "m_workflowComboBox");
            this.m_workflowComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.m_workflowComboBox.FormattingEnabled = true;
            this.m_workflowComboBox.Name = "m_workflowComboBox";
            this.m_workflowComboBox.SelectedIndexChanged += new EventHandler(this.m_workflowComboBox_SelectedIndexChanged);
            // 
            // m_workflowLabel
            // 
            resources.ApplyResources(this.m_workflowLabel, "m_workflowLabel");
            this.m_workflowLabel.Name = "m_workflowLabel";
            // 
            // ChangeOrderWorkflowDefinitionControl
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Controls.Add(this.m_workflowComboBox);
            this.Controls.Add(this.m_workflowLabel);
            this.Name = "ChangeOrderWorkflowDefinitionControl";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion
    }
}
