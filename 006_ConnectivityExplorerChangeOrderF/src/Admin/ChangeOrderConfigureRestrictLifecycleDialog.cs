/*
 * Shows and changes two server-side settings, one for files and one for items, that limit
 * lifecycle state changes to change orders. Each setting uses a pair of checkboxes, a control box
 * and an allow-admin-override box, which map to the three values of RestrictLifecycleChange. Load
 * reads both settings and sets the boxes while m_bIgnoreCheck is raised, so their CheckedChanged
 * handlers do not write back. After that, every toggle goes through handleChecboxChange with a
 * delegate that writes that setting to the server at once; there is no separate save step. If a
 * write fails, the toggled box is flipped back.
 */
using System;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Framework;
using Connectivity.Services.Item;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
    public class ChangeOrderConfigureRestrictLifecycleDialog : ExplorerDialog
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.CheckBox m_checkBoxControlItemLifecycle;
        private System.Windows.Forms.CheckBox m_itemAllowAdminChangeState;
        private System.Windows.Forms.Button m_helpButton;
        private System.Windows.Forms.Button m_closeButton;
        private Connectivity.Common.HeaderLabelControl headerLabelControl1;
        private Connectivity.Common.HeaderLabelControl headerLabelControl2;
        private CheckBox m_fileAllowAdminChangeState;
        private CheckBox m_checkBoxControlFileLifecycle;

        /// <summary>
        /// Raised while the code changes checkboxes itself, so the CheckedChanged handlers skip the
        /// server write.
        /// </summary>
        bool m_bIgnoreCheck;

        public ChangeOrderConfigureRestrictLifecycleDialog()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both file checkboxes are wired to this handler; the lambda writes the file setting
        /// through the document service extensions.
        /// </summary>
        private void fileCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            handleChecboxChange( 
                (conn, restrictSetting) => 
                {
                    conn.WebServiceManager.DocumentServiceExtensions.SetRestrictFileLifeCycleStateChangeToChangeOrder(restrictSetting);
                },
                m_checkBoxControlFileLifecycle, 
                m_fileAllowAdminChangeState,
                (CheckBox) sender);
        }

        /// <summary>
        /// Both item checkboxes are wired here; after writing, the item service cache values are
        /// refreshed so that later item reads see the new setting.
        /// </summary>
        private void itemCheckbox_CheckChanged(object sender, EventArgs e)
        {
            handleChecboxChange( 
                (conn, restrictSetting) => 
                {
                    ItemServices.Instance.SetRestrictLifeCycleStateChangeToChangeOrder(
                        ConnectionManager.Instance.Connection,
                        restrictSetting
                    );
                    ItemServices.Instance.Cache.Refresh(ConnectionManager.Instance.Connection, 
                        ItemServiceCache.ItemServiceCacheRefreshFlags.Values);
                },
                m_checkBoxControlItemLifecycle, 
                m_itemAllowAdminChangeState,
                (CheckBox) sender);
        }

        private void m_closeButton_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void m_helpButton_Click(object sender, System.EventArgs e)
        {
            ShowHelp();
        }

        private void ChangeOrderConfigureRestrictLifecycleDialog_Load(object sender, EventArgs e)
        {
            try
            {
                m_bIgnoreCheck = true;
                // Get value of the restrict lifecycle change feature enablement for Change Order from the database
                RestrictLifecycleChange restrictLifecycleChange =
                    ConnectionManager.Instance.Connection.WebServiceManager.DocumentServiceExtensions
                        .GetRestrictFileLifeCycleStateChangeToChangeOrder();
                loadRestrictCheckboxes(restrictLifecycleChange, m_checkBoxControlFileLifecycle,
                    m_fileAllowAdminChangeState);

                restrictLifecycleChange =
                    ItemServices.Instance.GetRestrictLifeCycleStateChangeToChangeOrder(
                        ConnectionManager.Instance.Connection);
                loadRestrictCheckboxes(restrictLifecycleChange, m_checkBoxControlItemLifecycle,
                    m_itemAllowAdminChangeState);

                m_bIgnoreCheck = false;
            }
            catch (Exception oError)
            {
                Library.ShowError(oError);
            }
        }

        /// <summary>
        /// Unrestricted changes nothing. Any other value checks and enables the control box. True
        /// leaves override unchecked, and any other restricted value also checks override.
        /// </summary>
        private void loadRestrictCheckboxes(RestrictLifecycleChange restrictLifecycleChangeValue,
            CheckBox controlLifecycleCheckbox, CheckBox allowAdminOverrideCheckbox)
        {
            if (restrictLifecycleChangeValue != RestrictLifecycleChange.Unrestricted)
            {
                controlLifecycleCheckbox.Checked = true;
                allowAdminOverrideCheckbox.Enabled = true;

                if (restrictLifecycleChangeValue != RestrictLifecycleChange.True)
                {
                    allowAdminOverrideCheckbox.Checked = true;
                }
            }
        }

        /// <summary>
        /// Applies one checkbox toggle. It works out the setting from the box pair, writes it
        /// through updateServerAction, then sets whether override is enabled.
        /// </summary>
        private void handleChecboxChange(Action<Connection, RestrictLifecycleChange> updateServerAction, 
            CheckBox controlLifecycleCheckbox, CheckBox allowAdminOverrideCheckbox, CheckBox sender)
        {
            bool overrideAutoChecked = false;

            try
            {
                if (!m_bIgnoreCheck)
                {
                    // if user check the Control Lifecycle from the not-checked state to checked state 
                    // --> ensure that the allowAdminOverride is checked on.
                    if (controlLifecycleCheckbox == sender && controlLifecycleCheckbox.Checked)
                    {
                        // Records whether override was switched on here, so that the catch block
                        // can undo that change as well.
                        overrideAutoChecked = !allowAdminOverrideCheckbox.Checked;
                        m_bIgnoreCheck = true;
                        allowAdminOverrideCheckbox.Checked = true;
                        m_bIgnoreCheck = false;
                    }

                    // update preference to server
                    RestrictLifecycleChange restrictSetting = RestrictLifecycleChange.Unrestricted;
                    // Mapping: control unchecked gives Unrestricted whatever override shows.
                    // Control checked with override unchecked gives True. Both checked gives
                    // UnlessOverridenByAdmin.
                    if (controlLifecycleCheckbox.Checked)
                    {
                        if (!allowAdminOverrideCheckbox.Checked)
                        {
                            restrictSetting = RestrictLifecycleChange.True;
                        }
                        else
                        {
                            restrictSetting = RestrictLifecycleChange.UnlessOverridenByAdmin;
                        }
                    }

                    updateServerAction.Invoke(ConnectionManager.Instance.Connection, restrictSetting);

                    // toggle the "Allow Administrator Override" of the Control Lifecycle
                    if (controlLifecycleCheckbox.Checked)
                    {
                        allowAdminOverrideCheckbox.Enabled = true;
                    }
                    else
                    {
                        // If override was checked, clearing it raises CheckedChanged, which
                        // re-enters this method and writes Unrestricted a second time.
                        allowAdminOverrideCheckbox.Checked = false;
                        allowAdminOverrideCheckbox.Enabled = false;
                    }
                }
            }
            catch (Exception error)
            {
                Library.ShowError(error);

                // restore the UI to the original state
                m_bIgnoreCheck = true;
                // Flips back the box that fired the event while the flag is raised, so the
                // rollback itself makes no server call.
                sender.Checked = !sender.Checked;
                if (overrideAutoChecked)
                {
                    allowAdminOverrideCheckbox.Checked = !allowAdminOverrideCheckbox.Checked;
                }
                m_bIgnoreCheck = false;
            }
        }

        #region Windows Form Designer generated code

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderConfigureRestrictLifecycleDialog));
            this.m_checkBoxControlItemLifecycle = new System.Windows.Forms.CheckBox();
            this.m_itemAllowAdminChangeState = new System.Windows.Forms.CheckBox();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_closeButton = new System.Windows.Forms.Button();
            this.headerLabelControl1 = new Connectivity.Common.HeaderLabelControl();
            this.headerLabelControl2 = new Connectivity.Common.HeaderLabelControl();
            this.m_fileAllowAdminChangeState = new System.Windows.Forms.CheckBox();
            this.m_checkBoxControlFileLifecycle = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_checkBoxControlItemLifecycle
            // 
            resources.ApplyResources(this.m_checkBoxControlItemLifecycle, "m_checkBoxControlItemLifecycle");
            this.m_checkBoxControlItemLifecycle.Name = "m_checkBoxControlItemLifecycle";
            this.m_checkBoxControlItemLifecycle.UseVisualStyleBackColor = true;
            this.m_checkBoxControlItemLifecycle.CheckedChanged += new System.EventHandler(this.itemCheckbox_CheckChanged);
            // 
            // m_itemAllowAdminChangeState
            // 
            resources.ApplyResources(this.m_itemAllowAdminChangeState, "m_itemAllowAdminChangeState");
            this.m_itemAllowAdminChangeState.Name = "m_itemAllowAdminChangeState";
            this.m_itemAllowAdminChangeState.UseVisualStyleBackColor = true;
            this.m_itemAllowAdminChangeState.CheckedChanged += new System.EventHandler(this.itemCheckbox_CheckChanged);
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // m_closeButton
            // 
            resources.ApplyResources(this.m_closeButton, "m_closeButton");
            this.m_closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_closeButton.Name = "m_closeButton";
            this.m_closeButton.UseVisualStyleBackColor = true;
            this.m_closeButton.Click += new System.EventHandler(this.m_closeButton_Click);
            // 
            // headerLabelControl1
            // 
            resources.ApplyResources(this.headerLabelControl1, "headerLabelControl1");
            this.headerLabelControl1.Name = "headerLabelControl1";
            // 
            // headerLabelControl2
            // 
            resources.ApplyResources(this.headerLabelControl2, "headerLabelControl2");
            this.headerLabelControl2.Name = "headerLabelControl2";
            // 
            // m_fileAllowAdminChangeState
            // 
            resources.ApplyResources(this.m_fileAllowAdminChangeState, "m_fileAllowAdminChangeState");
            this.m_fileAllowAdminChangeState.Name = "m_fileAllowAdminChangeState";
            this.m_fileAllowAdminChangeState.UseVisualStyleBackColor = true;
            this.m_fileAllowAdminChangeState.CheckedChanged += new System.EventHandler(this.fileCheckbox_CheckedChanged);
            // 
            // m_checkBoxControlFileLifecycle
            // 
            resources.ApplyResources(this.m_checkBoxControlFileLifecycle, "m_checkBoxControlFileLifecycle");
            this.m_checkBoxControlFileLifecycle.Name = "m_checkBoxControlFileLifecycle";
            this.m_checkBoxControlFileLifecycle.UseVisualStyleBackColor = true;
            this.m_checkBoxControlFileLifecycle.CheckedChanged += new System.EventHandler(this.fileCheckbox_CheckedChanged);
            // 
            // ChangeOrderConfigureRestrictLifecycleDialog
            // 
            this.AcceptButton = this.m_closeButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_closeButton;
            this.Controls.Add(this.m_fileAllowAdminChangeState);
            this.Controls.Add(this.m_checkBoxControlFileLifecycle);
            this.Controls.Add(this.headerLabelControl2);
            this.Controls.Add(this.headerLabelControl1);
            this.Controls.Add(this.m_closeButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_itemAllowAdminChangeState);
            this.Controls.Add(this.m_checkBoxControlItemLifecycle);
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_CO_SET_LIFECYCLE_RESTRICTIONS.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "ChangeOrderConfigureRestrictLifecycleDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ChangeOrderConfigureRestrictLifecycleDialog_Load);
            this.ResumeLayout(false);

        }

        #endregion Windows Form Designer generated code
    }
}
