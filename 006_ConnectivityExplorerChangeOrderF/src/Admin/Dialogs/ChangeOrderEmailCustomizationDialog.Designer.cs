namespace Connectivity.Explorer.ChangeOrderFW.Admin.Dialogs
{
    partial class ChangeOrderEmailCustomizationDialog
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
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

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderEmailCustomizationDialog));
            this.m_helpBtn = new System.Windows.Forms.Button();
            this.m_cancelBtn = new System.Windows.Forms.Button();
            this.m_doneBtn = new System.Windows.Forms.Button();
            this.m_emailTemplateControl = new Connectivity.Explorer.Foundation.Admin.EmailTemplateControl();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_applyButton = new System.Windows.Forms.Button();
            this.m_resetButton = new System.Windows.Forms.Button();
            this.m_tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.m_selectedPropDefsTextBox = new System.Windows.Forms.TextBox();
            this.m_propDefComboBox = new Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox();
            this.m_filterComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_introductionLabel = new System.Windows.Forms.Label();
            this.m_tableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propDefComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_helpBtn
            // 
            resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
            this.m_helpBtn.Name = "m_helpBtn";
            this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
            // 
            // m_cancelBtn
            // 
            resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
            this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelBtn.Name = "m_cancelBtn";
            // 
            // m_doneBtn
            // 
            resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
            this.m_doneBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_doneBtn.Name = "m_doneBtn";
            this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
            // 
            // m_emailTemplateControl
            // 
            this.m_emailTemplateControl.Body = "";
            this.m_tableLayoutPanel.SetColumnSpan(this.m_emailTemplateControl, 6);
            resources.ApplyResources(this.m_emailTemplateControl, "m_emailTemplateControl");
            this.m_emailTemplateControl.Name = "m_emailTemplateControl";
            this.m_emailTemplateControl.Subject = "";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.m_tableLayoutPanel.SetColumnSpan(this.label3, 6);
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_applyButton
            // 
            resources.ApplyResources(this.m_applyButton, "m_applyButton");
            this.m_applyButton.Name = "m_applyButton";
            this.m_applyButton.Click += new System.EventHandler(this.m_applyButton_Click);
            // 
            // m_resetButton
            // 
            resources.ApplyResources(this.m_resetButton, "m_resetButton");
            this.m_resetButton.Name = "m_resetButton";
            this.m_helpProviderDialog.SetShowHelp(this.m_resetButton, ((bool)(resources.GetObject("m_resetButton.ShowHelp"))));
            this.m_resetButton.Click += new System.EventHandler(this.m_resetButton_Click);
            // 
            // m_tableLayoutPanel
            // 
            resources.ApplyResources(this.m_tableLayoutPanel, "m_tableLayoutPanel");
            this.m_tableLayoutPanel.Controls.Add(this.m_selectedPropDefsTextBox, 0, 5);
            this.m_tableLayoutPanel.Controls.Add(this.m_emailTemplateControl, 0, 1);
            this.m_tableLayoutPanel.Controls.Add(this.label2, 0, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_applyButton, 2, 6);
            this.m_tableLayoutPanel.Controls.Add(this.m_resetButton, 0, 6);
            this.m_tableLayoutPanel.Controls.Add(this.m_doneBtn, 3, 6);
            this.m_tableLayoutPanel.Controls.Add(this.m_cancelBtn, 4, 6);
            this.m_tableLayoutPanel.Controls.Add(this.m_helpBtn, 5, 6);
            this.m_tableLayoutPanel.Controls.Add(this.label3, 0, 4);
            this.m_tableLayoutPanel.Controls.Add(this.m_propDefComboBox, 1, 3);
            this.m_tableLayoutPanel.Controls.Add(this.m_filterComboBox, 0, 3);
            this.m_tableLayoutPanel.Controls.Add(this.label1, 1, 2);
            this.m_tableLayoutPanel.Controls.Add(this.m_introductionLabel, 0, 0);
            this.m_tableLayoutPanel.Name = "m_tableLayoutPanel";
            this.m_helpProviderDialog.SetShowHelp(this.m_tableLayoutPanel, ((bool)(resources.GetObject("m_tableLayoutPanel.ShowHelp"))));
            // 
            // m_selectedPropDefsTextBox
            // 
            this.m_selectedPropDefsTextBox.AcceptsReturn = true;
            this.m_tableLayoutPanel.SetColumnSpan(this.m_selectedPropDefsTextBox, 6);
            resources.ApplyResources(this.m_selectedPropDefsTextBox, "m_selectedPropDefsTextBox");
            this.m_selectedPropDefsTextBox.Name = "m_selectedPropDefsTextBox";
            this.m_selectedPropDefsTextBox.ReadOnly = true;
            // 
            // m_propDefComboBox
            // 
            this.m_propDefComboBox.ChildRequiresParent = true;
            this.m_tableLayoutPanel.SetColumnSpan(this.m_propDefComboBox, 5);
            resources.ApplyResources(this.m_propDefComboBox, "m_propDefComboBox");
            this.m_propDefComboBox.FilterDuplicates = false;
            this.m_propDefComboBox.Name = "m_propDefComboBox";
            this.m_propDefComboBox.ParentClickAction = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.EParentClickAction.None;
            this.m_propDefComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_propDefComboBox.Properties.Buttons"))))});
            this.m_propDefComboBox.Properties.ShowPopupCloseButton = false;
            this.m_helpProviderDialog.SetShowHelp(this.m_propDefComboBox, ((bool)(resources.GetObject("m_propDefComboBox.ShowHelp"))));
            this.m_propDefComboBox.SummaryTextStyle = Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox.ESummaryText.Parent;
            this.m_propDefComboBox.CheckStateChanged += new System.EventHandler<System.Windows.Forms.TreeViewEventArgs>(this.m_coPropComboBox_CheckStateChanged);
            // 
            // m_filterComboBox
            // 
            resources.ApplyResources(this.m_filterComboBox, "m_filterComboBox");
            this.m_filterComboBox.FormattingEnabled = true;
            this.m_filterComboBox.Name = "m_filterComboBox";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.m_tableLayoutPanel.SetColumnSpan(this.label1, 5);
            this.label1.Name = "label1";
            // 
            // m_introductionLabel
            // 
            resources.ApplyResources(this.m_introductionLabel, "m_introductionLabel");
            this.m_tableLayoutPanel.SetColumnSpan(this.m_introductionLabel, 6);
            this.m_introductionLabel.Name = "m_introductionLabel";
            // 
            // ChangeOrderEmailCustomizationDialog
            // 
            this.AcceptButton = this.m_doneBtn;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelBtn;
            this.Controls.Add(this.m_tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.MaximizeBox = true;
            this.Name = "ChangeOrderEmailCustomizationDialog";
            this.PersistLocation = true;
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.Load += new System.EventHandler(this.ChangeOrderEmailCustomizationDialog_Load);
            this.m_tableLayoutPanel.ResumeLayout(false);
            this.m_tableLayoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_propDefComboBox.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button m_helpBtn;
        private System.Windows.Forms.Button m_cancelBtn;
        private System.Windows.Forms.Button m_doneBtn;
        private Connectivity.Explorer.Foundation.Admin.EmailTemplateControl m_emailTemplateControl;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button m_applyButton;
        private System.Windows.Forms.Button m_resetButton;
        private System.Windows.Forms.TableLayoutPanel m_tableLayoutPanel;
        private Connectivity.Explorer.Foundation.Controls.CheckedTreeComboBox m_propDefComboBox;
        private System.Windows.Forms.TextBox m_selectedPropDefsTextBox;
        private System.Windows.Forms.ComboBox m_filterComboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label m_introductionLabel;
    }
}
