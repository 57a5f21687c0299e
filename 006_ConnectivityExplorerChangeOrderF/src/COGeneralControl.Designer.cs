namespace Connectivity.Explorer.ChangeOrderFW
{
    partial class COGeneralControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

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

        #region Component Designer generated code

        /// <summary> 
        /// DO NOT use the code editor to modify the 
        /// contents of this method
        /// </summary> 
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Connectivity.Explorer.ChangeOrderFW.COGeneralControl));
            this.m_splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_ScrollableControl = new DevExpress.XtraEditors.XtraScrollableControl();
            this.m_txtState = new System.Windows.Forms.TextBox();
            this.m_txtTitle = new System.Windows.Forms.TextBox();
            this.m_boxDescription = new System.Windows.Forms.TextBox();
            this.m_txtNumber = new System.Windows.Forms.TextBox();
            this.m_schemesBtn = new System.Windows.Forms.Button();
            this.m_txtSubmitBy = new System.Windows.Forms.TextBox();
            this.m_txtSubmitDate = new System.Windows.Forms.TextBox();
            this.m_txtDueDate = new System.Windows.Forms.TextBox();
            this.m_dateTimePicker = new DevExpress.XtraEditors.DateEdit();
            this.m_lblDueDate = new System.Windows.Forms.Label();
            this.m_lblSubBy = new System.Windows.Forms.Label();
            this.m_lblSubDate = new System.Windows.Forms.Label();
            this.m_lblDescription = new System.Windows.Forms.Label();
            this.m_lblTitle = new System.Windows.Forms.Label();
            this.m_lblNumber = new System.Windows.Forms.Label();
            this.m_lblState = new System.Windows.Forms.Label();
            this.m_PropertiesPanel = new System.Windows.Forms.Panel();
            this.m_propItemsControl = new Connectivity.Explorer.Framework.PropertiesControl();
            this.m_lblProperties = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).BeginInit();
            this.m_splitContainer.SuspendLayout();
            this.m_ScrollableControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties)).BeginInit();
            this.m_PropertiesPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_splitContainer
            // 
            resources.ApplyResources(this.m_splitContainer, "m_splitContainer");
            this.m_splitContainer.Horizontal = false;
            this.m_splitContainer.Name = "m_splitContainer";
            // 
            // m_splitContainer.Panel1
            // 
            this.m_splitContainer.Panel1.Controls.Add(this.m_ScrollableControl);
            resources.ApplyResources(this.m_splitContainer.Panel1, "m_splitContainer.Panel1");
            // 
            // m_splitContainer.Panel2
            // 
            this.m_splitContainer.Panel2.Controls.Add(this.m_PropertiesPanel);
            this.m_splitContainer.Panel2.Controls.Add(this.m_lblProperties);
            resources.ApplyResources(this.m_splitContainer.Panel2, "m_splitContainer.Panel2");
            this.m_splitContainer.SplitterPosition = 270;
            this.m_splitContainer.SplitterMoved += new System.EventHandler(this.splitContainerControl_SplitterMoved);
            // 
            // m_ScrollableControl
            // 
            resources.ApplyResources(this.m_ScrollableControl, "m_ScrollableControl");
            this.m_ScrollableControl.Controls.Add(this.m_txtState);
            this.m_ScrollableControl.Controls.Add(this.m_txtTitle);
            this.m_ScrollableControl.Controls.Add(this.m_boxDescription);
            this.m_ScrollableControl.Controls.Add(this.m_txtNumber);
            this.m_ScrollableControl.Controls.Add(this.m_schemesBtn);
            this.m_ScrollableControl.Controls.Add(this.m_txtSubmitBy);
            this.m_ScrollableControl.Controls.Add(this.m_txtSubmitDate);
            this.m_ScrollableControl.Controls.Add(this.m_txtDueDate);
            this.m_ScrollableControl.Controls.Add(this.m_dateTimePicker);
            this.m_ScrollableControl.Controls.Add(this.m_lblDueDate);
            this.m_ScrollableControl.Controls.Add(this.m_lblSubBy);
            this.m_ScrollableControl.Controls.Add(this.m_lblSubDate);
            this.m_ScrollableControl.Controls.Add(this.m_lblDescription);
            this.m_ScrollableControl.Controls.Add(this.m_lblTitle);
            this.m_ScrollableControl.Controls.Add(this.m_lblNumber);
            this.m_ScrollableControl.Controls.Add(this.m_lblState);
            this.m_ScrollableControl.Name = "m_ScrollableControl";
            this.m_ScrollableControl.TabStop = false;
            // 
            // m_txtState
            // 
            resources.ApplyResources(this.m_txtState, "m_txtState");
            this.m_txtState.Name = "m_txtState";
            this.m_txtState.ReadOnly = true;
            this.m_txtState.TabStop = false;
            // 
            // m_txtTitle
            // 
            resources.ApplyResources(this.m_txtTitle, "m_txtTitle");
            this.m_txtTitle.Name = "m_txtTitle";
            this.m_txtTitle.ReadOnly = true;
            this.m_txtTitle.TextChanged += new System.EventHandler(this.m_txtTitle_TextChanged);
            // 
            // m_boxDescription
            // 
            this.m_boxDescription.AcceptsReturn = true;
            resources.ApplyResources(this.m_boxDescription, "m_boxDescription");
            this.m_boxDescription.Name = "m_boxDescription";
            this.m_boxDescription.ReadOnly = true;
            this.m_boxDescription.TextChanged += new System.EventHandler(this.m_boxDescription_TextChanged);
            this.m_boxDescription.Enter += new System.EventHandler(this.m_boxDescription_Enter);
            // 
            // m_txtNumber
            // 
            resources.ApplyResources(this.m_txtNumber, "m_txtNumber");
            this.m_txtNumber.Name = "m_txtNumber";
            this.m_txtNumber.ReadOnly = true;
            this.m_txtNumber.TextChanged += new System.EventHandler(this.m_txtNumber_TextChanged);
            // 
            // m_schemesBtn
            // 
            resources.ApplyResources(this.m_schemesBtn, "m_schemesBtn");
            this.m_schemesBtn.Name = "m_schemesBtn";
            this.m_schemesBtn.Click += new System.EventHandler(this.m_schemesBtn_Click);
            // 
            // m_txtSubmitBy
            // 
            resources.ApplyResources(this.m_txtSubmitBy, "m_txtSubmitBy");
            this.m_txtSubmitBy.Name = "m_txtSubmitBy";
            this.m_txtSubmitBy.ReadOnly = true;
            this.m_txtSubmitBy.TabStop = false;
            // 
            // m_txtSubmitDate
            // 
            resources.ApplyResources(this.m_txtSubmitDate, "m_txtSubmitDate");
            this.m_txtSubmitDate.Name = "m_txtSubmitDate";
            this.m_txtSubmitDate.ReadOnly = true;
            this.m_txtSubmitDate.TabStop = false;
            // 
            // m_txtDueDate
            // 
            resources.ApplyResources(this.m_txtDueDate, "m_txtDueDate");
            this.m_txtDueDate.Name = "m_txtDueDate";
            this.m_txtDueDate.ReadOnly = true;
            this.m_txtDueDate.TabStop = false;
            // 
            // m_dateTimePicker
            // 
            resources.ApplyResources(this.m_dateTimePicker, "m_dateTimePicker");
            this.m_dateTimePicker.Name = "m_dateTimePicker";
            this.m_dateTimePicker.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.m_dateTimePicker.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTimePicker.Properties.Buttons"))))});
            this.m_dateTimePicker.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("m_dateTimePicker.Properties.CalendarTimeProperties.Buttons"))))});
            this.m_dateTimePicker.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Style3D;
            this.m_dateTimePicker.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.m_dateTimePicker.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_dateTimePicker.EditValueChanged += new System.EventHandler(this.m_dateTimePicker_EditValueChanged);
            this.m_dateTimePicker.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_dateTimePicker_EditValueChanging);
            // 
            // m_lblDueDate
            // 
            resources.ApplyResources(this.m_lblDueDate, "m_lblDueDate");
            this.m_lblDueDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblDueDate.Name = "m_lblDueDate";
            // 
            // m_lblSubBy
            // 
            resources.ApplyResources(this.m_lblSubBy, "m_lblSubBy");
            this.m_lblSubBy.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblSubBy.Name = "m_lblSubBy";
            // 
            // m_lblSubDate
            // 
            resources.ApplyResources(this.m_lblSubDate, "m_lblSubDate");
            this.m_lblSubDate.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblSubDate.Name = "m_lblSubDate";
            // 
            // m_lblDescription
            // 
            this.m_lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblDescription, "m_lblDescription");
            this.m_lblDescription.Name = "m_lblDescription";
            // 
            // m_lblTitle
            // 
            this.m_lblTitle.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblTitle, "m_lblTitle");
            this.m_lblTitle.Name = "m_lblTitle";
            // 
            // m_lblNumber
            // 
            this.m_lblNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
            resources.ApplyResources(this.m_lblNumber, "m_lblNumber");
            this.m_lblNumber.Name = "m_lblNumber";
            // 
            // m_lblState
            // 
            resources.ApplyResources(this.m_lblState, "m_lblState");
            this.m_lblState.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.m_lblState.Name = "m_lblState";
            // 
            // m_PropertiesPanel
            // 
            resources.ApplyResources(this.m_PropertiesPanel, "m_PropertiesPanel");
            this.m_PropertiesPanel.Controls.Add(this.m_propItemsControl);
            this.m_PropertiesPanel.Name = "m_PropertiesPanel";
            // 
            // m_propItemsControl
            // 
            resources.ApplyResources(this.m_propItemsControl, "m_propItemsControl");
            this.m_propItemsControl.Category = null;
            this.m_propItemsControl.CommandMenu = null;
            this.m_propItemsControl.EnableContextMenu = true;
            this.m_propItemsControl.IsDirty = false;
            this.m_propItemsControl.Name = "m_propItemsControl";
            this.m_propItemsControl.PropertyDefinitions = null;
            this.m_propItemsControl.PropertyItems = null;
            this.m_propItemsControl.ReadOnly = false;
            this.m_propItemsControl.ValidatePolicies = true;
            // 
            // m_lblProperties
            // 
            resources.ApplyResources(this.m_lblProperties, "m_lblProperties");
            this.m_lblProperties.Name = "m_lblProperties";
            // 
            // COGeneralControl
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.m_splitContainer);
            this.Name = "COGeneralControl";
            ((System.ComponentModel.ISupportInitialize)(this.m_splitContainer)).EndInit();
            this.m_splitContainer.ResumeLayout(false);
            this.m_ScrollableControl.ResumeLayout(false);
            this.m_ScrollableControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_dateTimePicker.Properties)).EndInit();
            this.m_PropertiesPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label m_lblNumber;
        private System.Windows.Forms.Label m_lblState;
        private System.Windows.Forms.TextBox m_txtState;
        private System.Windows.Forms.Label m_lblTitle;
        private System.Windows.Forms.TextBox m_txtTitle;
        private System.Windows.Forms.Label m_lblDescription;
        private System.Windows.Forms.TextBox m_txtSubmitBy;
        private System.Windows.Forms.TextBox m_txtSubmitDate;
        private System.Windows.Forms.TextBox m_txtDueDate;
        private System.Windows.Forms.Label m_lblSubDate;
        private System.Windows.Forms.Label m_lblSubBy;
        private System.Windows.Forms.Label m_lblDueDate;
        private System.Windows.Forms.Label m_lblProperties;
    }
}
