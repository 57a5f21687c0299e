/*
 * Edits the routing members of a change order and lets the user switch to another routing of its
 * workflow. Before showing the form, a caller sets ChangeOrderID, WorkflowID and RoutingID, and
 * for an unsaved order (ID -1) also sets AllMembers. Load fills the member control and the routing
 * combo. A combo change asks for confirmation, then reloads the members of the chosen routing. OK
 * commits the control's edits and stores the chosen routing's ID in RoutingID, and the caller then
 * reads AddMembers, DeleteMembers and RoutingList.
 */
namespace Connectivity.Explorer.ChangeOrderFW;

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Connectivity.Services.ChangeOrder;
using Connectivity.Common;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services;
using Connectivity.Application.VaultBase;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;

public class EditRoutingForm : ExplorerDialog
{
    private Button helpButton;
    private Button cancelButton;
    private Button okButton;
    private Container components = null;
    private long m_changeOrderId;
    /// <summary>
    /// -1 means no routing is given, so Load selects the workflow's default routing.
    /// </summary>
    private long m_workflowId = -1;
    private long m_routingId = -1;
    /// <summary>
    /// This value will updated when selected index changed in combo box
    /// Prompt dailog is change routing name
    /// Better equal to m_routingId, but can prompt message
    /// </summary>
    private long m_internalRoutingId = -1;
    private EditRoutingControl editRoutingControl1;
    private ChangeOrderMgr m_coMgr;
    private Label m_routingLabel;
    private ComboBox m_routingCombo;
    /// <summary>
    /// The last routing name the user accepted; the combo is reset to it when a switch is refused.
    /// </summary>
    private String m_currentRoutingName;
    private RoutingMembers m_allMembers;
    /// <summary>
    /// True while Load fills the combo, so the selection handler ignores those changes.
    /// </summary>
    private bool m_loading;
    private List<Routing> routings;
    /// <summary>
    /// It used for combo box, It is a flag value when user select same item in combo box.
    /// If it is equals to true, Combox must set selected item is same as current
    /// and do not show prompt for user confirm.
    /// Otherwise, combobox should diplay prompt and change the UI member list
    /// Must set this member to false in combobox select changed event method
    /// </summary>
    private bool m_internalSet = false;
    public EditRoutingForm()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        m_coMgr = ChangeOrderMgr.Instance;
    }

    public long ChangeOrderID
    {
        get { return m_changeOrderId; }
        set { m_changeOrderId = value; }
    }

    public long WorkflowID
    {
        get { return m_workflowId; }
        set { m_workflowId = value; }
    }

    public long RoutingID
    {
        get { return m_routingId; }
        set { 
            // Setting the public ID also resets the internal one, so both agree until the user
            // switches routing.
            m_routingId = value;
            m_internalRoutingId = value;
        }
    }

    private long InternalRoutingID
    {
        set { m_internalRoutingId = value; }
        get { return m_internalRoutingId; }
    }

    public RoutingMembers AllMembers
    {
        get { return m_allMembers; }
        set { m_allMembers = value; }
    }

    public Dictionary<long, RoutingDataForGrid> AddMembers
    {
         get
        {
            return this.editRoutingControl1.AddMembers;
        }
    }

    public List<RoutingDataForGrid> RoutingList
    {
        get
        {
            return this.editRoutingControl1.RoutingList;
        }
    }

    public Dictionary<long, RoutingDataForGrid> DeleteMembers
    {
        get
        {
            return this.editRoutingControl1.DeleteMembers;
        }
    }

    /// <summary>
    ///  Clean up any resources being used.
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

    #region Windows Form Designer generated code

    /// <summary>
    ///  Required method for Designer support - do not modify
    ///  the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditRoutingForm));
        this.helpButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.okButton = new System.Windows.Forms.Button();
        this.editRoutingControl1 = new EditRoutingControl();
        this.m_routingLabel = new System.Windows.Forms.Label();
        this.m_routingCombo = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // helpButton
        // 
        resources.ApplyResources(this.helpButton, "helpButton");
        this.helpButton.Name = "helpButton";
        this.m_helpProviderDialog.SetShowHelp(this.helpButton, ((bool)(resources.GetObject("helpButton.ShowHelp"))));
        this.helpButton.Click += new System.EventHandler(this.helpButton_Click);
        // 
        // cancelButton
        // 
        resources.ApplyResources(this.cancelButton, "cancelButton");
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Name = "cancelButton";
        this.m_helpProviderDialog.SetShowHelp(this.cancelButton, ((bool)(resources.GetObject("cancelButton.ShowHelp"))));
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        // 
        // okButton
        // 
        resources.ApplyResources(this.okButton, "okButton");
        this.okButton.Name = "okButton";
        this.m_helpProviderDialog.SetShowHelp(this.okButton, ((bool)(resources.GetObject("okButton.ShowHelp"))));
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // editRoutingControl1
        // 
        resources.ApplyResources(this.editRoutingControl1, "editRoutingControl1");
        this.editRoutingControl1.Mode = RoutingMode.EDIT_ROUTING_MODE;
        this.editRoutingControl1.Name = "editRoutingControl1";
        this.editRoutingControl1.RoutingMembers = null;
        this.m_helpProviderDialog.SetShowHelp(this.editRoutingControl1, ((bool)(resources.GetObject("editRoutingControl1.ShowHelp"))));
        // 
        // m_routingLabel
        // 
        resources.ApplyResources(this.m_routingLabel, "m_routingLabel");
        this.m_routingLabel.Name = "m_routingLabel";
        // 
        // m_routingCombo
        // 
        this.m_routingCombo.FormattingEnabled = true;
        resources.ApplyResources(this.m_routingCombo, "m_routingCombo");
        this.m_routingCombo.Name = "m_routingCombo";
        this.m_routingCombo.SelectedIndexChanged += new System.EventHandler(this.m_routingCombo_SelectedIndexChanged);
        // 
        // EditRoutingForm
        // 
        this.AcceptButton = this.okButton;
        resources.ApplyResources(this, "$this");
        this.CancelButton = this.cancelButton;
        this.Controls.Add(this.m_routingCombo);
        this.Controls.Add(this.m_routingLabel);
        this.Controls.Add(this.editRoutingControl1);
        this.Controls.Add(this.helpButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.HelpKeyword = "ID_pscoeditroutingformref.htm";
        this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
        this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
        this.Name = "EditRoutingForm";
        this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
        this.Load += new System.EventHandler(this.EditRoutingForm_Load);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
    #region private method
    private void EditRoutingForm_Load(Object sender, EventArgs e)
    {
        m_loading = true;
        editRoutingControl1.Mode = RoutingMode.EDIT_ROUTING_MODE;
        // An ID of -1 uses the members the caller put in AllMembers; any other ID reloads them
        // from the server and overwrites AllMembers.
        if (m_changeOrderId == -1)
        {
            editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_allMembers);
        }
        else
        {
            m_allMembers = m_coMgr.GetRoutingMembersByChangeOrderId(m_changeOrderId);

            editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_allMembers);
        }

        //enable only if every role can both add and delete
        bool isCanAlter = true;
        // A single role missing add or delete rights locks the routing choice. For example, one
        // role with EnableDelete false disables the combo, and an empty role list leaves it
        // enabled.
        foreach(RoutingRoleDef roleDef in m_allMembers.RoleDefs)
        {
            if (!roleDef.EnableAdd || !roleDef.EnableDelete)
            {
                isCanAlter = false;
                break;
            }
        }

        if (isCanAlter)
        {
            m_routingCombo.Enabled = true;
        }
        else
        {
            m_routingCombo.Enabled = false;
        }

        routings = m_coMgr.GetRoutingsByWorklowId(m_workflowId);
        // The list holds the active routings plus the current routing even when it is inactive.
        // The selection goes to the default when no routing was given, or otherwise to the routing
        // whose ID matches.
        foreach (Routing routing in routings)
        {
            if (routing.Id == m_routingId || routing.IsActive)
            {
                m_routingCombo.Items.Add(routing.Name);
            }
            
            if (m_routingId == -1 && routing.IsDefault == true)
            {
                m_routingCombo.SelectedItem = routing.Name;
            }
            else
                if (m_routingId == routing.Id)
                {
                    m_routingCombo.SelectedItem = routing.Name;
                }

        }
        // Stays null when nothing was selected; OK then leaves RoutingID unchanged.
        m_currentRoutingName = m_routingCombo.SelectedItem as String;
        m_loading = false;

    }
    #endregion
    

    private void okButton_Click(object sender, EventArgs e)
    {
        // Edits are committed first so that AddMembers, DeleteMembers and RoutingList reflect
        // them.
        editRoutingControl1.UpdateMembersAndRoles();
        // Routings are matched by name and the first match wins. This is the only place RoutingID
        // changes after Load.
        foreach (Routing routing in routings)
        {
            if (routing.Name.Equals(m_currentRoutingName))
            {
                RoutingID = routing.Id;
                break;
            }
        }
        DialogResult = DialogResult.OK;

    }

    private void cancelButton_Click(object sender, EventArgs e)
    {
        this.DialogResult = DialogResult.Cancel;
    }

    private void helpButton_Click(object sender, EventArgs e)
    {
        this.ShowHelp();
    }


    private void m_routingCombo_SelectedIndexChanged(object sender, EventArgs e)
    {
        //combobox loading data
        if (m_loading)
        {
            return;
        }

        //user annotation setting selectedItem 
        if (m_internalSet)
        {
            m_internalSet = false;
            return;
        }

        // Stays 0 when no routing has the selected name.
        long routingId = 0;
        foreach (Routing routing in routings)
        {
            if (routing.Name.Equals(m_routingCombo.SelectedItem))
            {
                routingId = routing.Id;
                break;
            }
        }
        
        // Choosing the routing already in effect restores the accepted name without prompting.
        if (routingId == InternalRoutingID)
        {
            m_routingCombo.SelectedItem = m_currentRoutingName;
            return;
        }

        if (Library.ShowMessage(Resource.IDS_CHANGE_ROUTING_PROMPT, CommonApp.Instance.ProductName, ButtonConfiguration.YESNO) == DialogResult.No)
        {
            // The flag makes the handler skip the index change caused by the revert below.
            m_internalSet = true;
            m_routingCombo.SelectedItem = m_currentRoutingName;
            return;
        }

        // On Yes, the member grid is cleared and refilled from the new routing's members,
        // discarding unsaved member edits.
        m_currentRoutingName = m_routingCombo.SelectedItem as String;
        this.InternalRoutingID = routingId;
        editRoutingControl1.Clear();
        editRoutingControl1.SetRoutingData(m_coMgr.GetAllParticipantUsers(), m_coMgr.GetRoutingMembersByRoutingId(routingId));
    }
}
