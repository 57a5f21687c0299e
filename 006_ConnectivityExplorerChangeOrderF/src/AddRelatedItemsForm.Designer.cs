namespace Connectivity.Explorer.ChangeOrderFW
{
    partial class AddRelatedItemsForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Connectivity.Explorer.ChangeOrderFW.AddRelatedItemsForm));
            this.m_tabControl = new System.Windows.Forms.TabControl();
            this.m_bomTab = new System.Windows.Forms.TabPage();
            this.m_itemRevBomControl = new Connectivity.Explorer.Item.ItemRevBomControl();
            this.m_whereUsedTab = new System.Windows.Forms.TabPage();
            this.m_itemRevWhereUsedControl = new Connectivity.Explorer.Item.ItemRevWhereUsedControl();
            this.m_autoAddButton = new System.Windows.Forms.Button();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            this.m_helpButton = new System.Windows.Forms.Button();
            this.m_toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.m_tabControl.SuspendLayout();
            this.m_bomTab.SuspendLayout();
            this.m_whereUsedTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_tabControl
            // 
            resources.ApplyResources(this.m_tabControl, "m_tabControl");
            this.m_tabControl.Controls.Add(this.m_bomTab);
            this.m_tabControl.Controls.Add(this.m_whereUsedTab);
            this.m_tabControl.Name = "m_tabControl";
            this.m_tabControl.SelectedIndex = 0;
            this.m_helpProviderDialog.SetShowHelp(this.m_tabControl, ((bool)(resources.GetObject("m_tabControl.ShowHelp"))));
            this.m_tabControl.SelectedIndexChanged += new System.EventHandler(this.m_tabControl_SelectedIndexChanged);
            // 
            // m_bomTab
            // 
            this.m_bomTab.BackColor = System.Drawing.SystemColors.Control;
            this.m_bomTab.Controls.Add(this.m_itemRevBomControl);
            resources.ApplyResources(this.m_bomTab, "m_bomTab");
            this.m_bomTab.Name = "m_bomTab";
            this.m_helpProviderDialog.SetShowHelp(this.m_bomTab, ((bool)(resources.GetObject("m_bomTab.ShowHelp"))));
            // 
            // m_itemRevBomControl
            // 
            this.m_itemRevBomControl.CompareMode = false;
            this.m_itemRevBomControl.Context = null;
            this.m_itemRevBomControl.ContextMenuProvider = null;
            this.m_itemRevBomControl.DisplayStatus = false;
            resources.ApplyResources(this.m_itemRevBomControl, "m_itemRevBomControl");
            this.m_itemRevBomControl.EditError = false;
            this.m_itemRevBomControl.ExplorerDataModel = null;
            this.m_itemRevBomControl.IsDirty = false;
            this.m_itemRevBomControl.IsReordered = false;
            this.m_itemRevBomControl.IsRestoredOrder = false;
            this.m_itemRevBomControl.Name = "m_itemRevBomControl";
            this.m_itemRevBomControl.Parent = null;
            this.m_helpProviderDialog.SetShowHelp(this.m_itemRevBomControl, ((bool)(resources.GetObject("m_itemRevBomControl.ShowHelp"))));
            this.m_itemRevBomControl.TipBomDisplayed = true;
            // 
            // m_whereUsedTab
            // 
            this.m_whereUsedTab.BackColor = System.Drawing.SystemColors.Control;
            this.m_whereUsedTab.Controls.Add(this.m_itemRevWhereUsedControl);
            resources.ApplyResources(this.m_whereUsedTab, "m_whereUsedTab");
            this.m_whereUsedTab.Name = "m_whereUsedTab";
            this.m_helpProviderDialog.SetShowHelp(this.m_whereUsedTab, ((bool)(resources.GetObject("m_whereUsedTab.ShowHelp"))));
            // 
            // m_itemRevWhereUsedControl
            // 
            this.m_itemRevWhereUsedControl.CurrentlySelectedDate = new System.DateTime(2007, 5, 16, 14, 31, 42, 543);
            this.m_itemRevWhereUsedControl.CurrentlySelectedType = Connectivity.Services.Item.BOMLinkAndRevisions.BOMType.Engineering;
            resources.ApplyResources(this.m_itemRevWhereUsedControl, "m_itemRevWhereUsedControl");
            this.m_itemRevWhereUsedControl.EnableContextMenu = true;
            this.m_itemRevWhereUsedControl.ExplorerDataModel = null;
            this.m_itemRevWhereUsedControl.Mode = Connectivity.Explorer.Item.ComponentMode.EngineeringBom;
            this.m_itemRevWhereUsedControl.Name = "m_itemRevWhereUsedControl";
            this.m_helpProviderDialog.SetShowHelp(this.m_itemRevWhereUsedControl, ((bool)(resources.GetObject("m_itemRevWhereUsedControl.ShowHelp"))));
            // 
            // m_autoAddButton
            // 
            resources.ApplyResources(this.m_autoAddButton, "m_autoAddButton");
            this.m_autoAddButton.Name = "m_autoAddButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_autoAddButton, ((bool)(resources.GetObject("m_autoAddButton.ShowHelp"))));
            this.m_autoAddButton.UseVisualStyleBackColor = true;
            this.m_autoAddButton.Click += new System.EventHandler(this.m_autoAddButton_Click);
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "m_okButton");
            this.m_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_okButton.Name = "m_okButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_okButton, ((bool)(resources.GetObject("m_okButton.ShowHelp"))));
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.m_okButtonClick);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "m_cancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "m_cancelButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancelButton, ((bool)(resources.GetObject("m_cancelButton.ShowHelp"))));
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // m_helpButton
            // 
            resources.ApplyResources(this.m_helpButton, "m_helpButton");
            this.m_helpButton.Name = "m_helpButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_helpButton, ((bool)(resources.GetObject("m_helpButton.ShowHelp"))));
            this.m_helpButton.UseVisualStyleBackColor = true;
            this.m_helpButton.Click += new System.EventHandler(this.m_helpButton_Click);
            // 
            // AddRelatedItemsForm
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_autoAddButton);
            this.Controls.Add(this.m_helpButton);
            this.Controls.Add(this.m_tabControl);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.HelpKeyword = "ID_AddRelatedItem.htm";
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "AddRelatedItemsForm";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.m_tabControl.ResumeLayout(false);
            this.m_bomTab.ResumeLayout(false);
            this.m_whereUsedTab.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
