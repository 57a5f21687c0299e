namespace Connectivity.Explorer.ChangeOrderFW
{
    partial class CORoutingControl
    {
        private System.Windows.Forms.Label routingLabel;
        private System.Windows.Forms.Label routingParticipantsLabel;
        private System.Windows.Forms.Panel routingMemberPanel;
        private System.Windows.Forms.Panel allRoutingPanel;
        private DevExpress.XtraGrid.GridControl routingMemberGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView routingMemberGridView;
        private System.Windows.Forms.ComboBox m_routingComboBox;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CORoutingControl));
            this.allRoutingPanel = new System.Windows.Forms.Panel();
            this.m_routingComboBox = new System.Windows.Forms.ComboBox();
            this.m_unamIcon = new System.Windows.Forms.PictureBox();
            this.m_unamLabel = new System.Windows.Forms.Label();
            this.routingLabel = new System.Windows.Forms.Label();
            this.routingMemberPanel = new System.Windows.Forms.Panel();
            this.m_editBtn = new System.Windows.Forms.Button();
            this.routingMemberGridControl = new DevExpress.XtraGrid.GridControl();
            this.routingMemberGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.routingParticipantsLabel = new System.Windows.Forms.Label();
            this.allRoutingPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_unamIcon)).BeginInit();
            this.routingMemberPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // allRoutingPanel
            // 
            this.allRoutingPanel.Controls.Add(this.m_routingComboBox);
            this.allRoutingPanel.Controls.Add(this.m_unamIcon);
            this.allRoutingPanel.Controls.Add(this.m_unamLabel);
            this.allRoutingPanel.Controls.Add(this.routingLabel);
            resources.ApplyResources(this.allRoutingPanel, "allRoutingPanel");
            this.allRoutingPanel.Name = "allRoutingPanel";
            // 
            // m_routingComboBox
            // 
            this.m_routingComboBox.FormattingEnabled = true;
            resources.ApplyResources(this.m_routingComboBox, "m_routingComboBox");
            this.m_routingComboBox.Name = "m_routingComboBox";
            this.m_routingComboBox.SelectedIndexChanged += new System.EventHandler(this.m_routingComboBox_SelectedIndexChanged);
            // 
            // m_unamIcon
            // 
            resources.ApplyResources(this.m_unamIcon, "m_unamIcon");
            this.m_unamIcon.Name = "m_unamIcon";
            this.m_unamIcon.TabStop = false;
            // 
            // m_unamLabel
            // 
            resources.ApplyResources(this.m_unamLabel, "m_unamLabel");
            this.m_unamLabel.BackColor = System.Drawing.SystemColors.Control;
            this.m_unamLabel.Name = "m_unamLabel";
            // 
            // routingLabel
            // 
            resources.ApplyResources(this.routingLabel, "routingLabel");
            this.routingLabel.Name = "routingLabel";
            // 
            // routingMemberPanel
            // 
            this.routingMemberPanel.Controls.Add(this.m_editBtn);
            this.routingMemberPanel.Controls.Add(this.routingMemberGridControl);
            this.routingMemberPanel.Controls.Add(this.routingParticipantsLabel);
            resources.ApplyResources(this.routingMemberPanel, "routingMemberPanel");
            this.routingMemberPanel.Name = "routingMemberPanel";
            // 
            // m_editBtn
            // 
            resources.ApplyResources(this.m_editBtn, "m_editBtn");
            this.m_editBtn.Name = "m_editBtn";
            this.m_editBtn.Click += new System.EventHandler(this.m_editBtn_Click);
            // 
            // routingMemberGridControl
            // 
            resources.ApplyResources(this.routingMemberGridControl, "routingMemberGridControl");
            this.routingMemberGridControl.EmbeddedNavigator.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("routingMemberGridControl.EmbeddedNavigator.Anchor")));
            this.routingMemberGridControl.EmbeddedNavigator.Enabled = ((bool)(resources.GetObject("routingMemberGridControl.EmbeddedNavigator.Enabled")));
            this.routingMemberGridControl.EmbeddedNavigator.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("routingMemberGridControl.EmbeddedNavigator.ImeMode")));
            this.routingMemberGridControl.MainView = this.routingMemberGridView;
            this.routingMemberGridControl.Name = "routingMemberGridControl";
            this.routingMemberGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.routingMemberGridView});
            // 
            // routingMemberGridView
            // 
            this.routingMemberGridView.Appearance.FocusedCell.BackColor = System.Drawing.SystemColors.Highlight;
            this.routingMemberGridView.Appearance.FocusedCell.BackColor2 = System.Drawing.SystemColors.InactiveCaption;
            this.routingMemberGridView.Appearance.FocusedCell.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.routingMemberGridView.Appearance.FocusedCell.Options.UseBackColor = true;
            this.routingMemberGridView.Appearance.FocusedCell.Options.UseForeColor = true;
            this.routingMemberGridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.routingMemberGridView.GridControl = this.routingMemberGridControl;
            resources.ApplyResources(this.routingMemberGridView, "routingMemberGridView");
            this.routingMemberGridView.Name = "routingMemberGridView";
            this.routingMemberGridView.OptionsBehavior.Editable = false;
            this.routingMemberGridView.OptionsCustomization.AllowColumnMoving = false;
            this.routingMemberGridView.OptionsDetail.EnableMasterViewMode = false;
            this.routingMemberGridView.OptionsMenu.EnableColumnMenu = false;
            this.routingMemberGridView.OptionsMenu.EnableFooterMenu = false;
            this.routingMemberGridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.routingMemberGridView.OptionsNavigation.AutoFocusNewRow = true;
            this.routingMemberGridView.OptionsNavigation.UseTabKey = false;
            this.routingMemberGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.routingMemberGridView.OptionsView.ShowDetailButtons = false;
            this.routingMemberGridView.OptionsView.ShowGroupPanel = false;
            this.routingMemberGridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.routingMemberGridView.EndSorting += new System.EventHandler(this.routingMemberGridView_EndSorting);
            this.routingMemberGridView.StartSorting += new System.EventHandler(this.routingMemberGridView_StartSorting);
            // 
            // routingParticipantsLabel
            // 
            resources.ApplyResources(this.routingParticipantsLabel, "routingParticipantsLabel");
            this.routingParticipantsLabel.Name = "routingParticipantsLabel";
            // 
            // CORoutingControl
            // 
            this.Controls.Add(this.routingMemberPanel);
            this.Controls.Add(this.allRoutingPanel);
            this.Name = "CORoutingControl";
            resources.ApplyResources(this, "$this");
            this.allRoutingPanel.ResumeLayout(false);
            this.allRoutingPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_unamIcon)).EndInit();
            this.routingMemberPanel.ResumeLayout(false);
            this.routingMemberPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.routingMemberGridView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
