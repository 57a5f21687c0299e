namespace Connectivity.Explorer.ChangeOrderFW
{
   partial class PrintCOSummaryDialog
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.Container components = null;
      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
      protected override void Dispose( bool disposing )
      {
         if ( disposing && ( components != null ) )
         {
            components.Dispose();
         }
         base.Dispose( disposing );
      }

      #region Component Designer generated code
      /// <summary>
      /// Required method for Designer support - do not modify
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintCOSummaryDialog));
         this.label1 = new System.Windows.Forms.Label();
         this.m_NameTextEdit = new System.Windows.Forms.TextBox();
         this.m_useAsDefaultChkBox = new System.Windows.Forms.CheckBox();
         this.m_propertyListChkBox = new System.Windows.Forms.CheckBox();
         this.m_commentsListChkBox = new System.Windows.Forms.CheckBox();
         this.m_attachedFileListChkBox = new System.Windows.Forms.CheckBox();
         this.m_associatedRecordslstChkBox = new System.Windows.Forms.CheckBox();
         this.groupBox1 = new System.Windows.Forms.GroupBox();
         this.m_routingListChkBox = new System.Windows.Forms.CheckBox();
         this.m_doneBtn = new System.Windows.Forms.Button();
         this.m_cancelBtn = new System.Windows.Forms.Button();
         this.m_helpBtn = new System.Windows.Forms.Button();
         this.groupBox1.SuspendLayout();
         this.SuspendLayout();
         // 
         // label1
         // 
         resources.ApplyResources(this.label1, "label1");
         this.label1.Name = "label1";
         this.m_helpProviderDialog.SetShowHelp(this.label1, ((bool)(resources.GetObject("label1.ShowHelp"))));
         // 
         // m_NameTextEdit
         // 
         resources.ApplyResources(this.m_NameTextEdit, "m_NameTextEdit");
         this.m_NameTextEdit.Name = "m_NameTextEdit";
         this.m_helpProviderDialog.SetShowHelp(this.m_NameTextEdit, ((bool)(resources.GetObject("m_NameTextEdit.ShowHelp"))));
         // 
         // m_useAsDefaultChkBox
         // 
         this.m_useAsDefaultChkBox.ForeColor = System.Drawing.Color.Black;
         resources.ApplyResources(this.m_useAsDefaultChkBox, "m_useAsDefaultChkBox");
         this.m_useAsDefaultChkBox.Name = "m_useAsDefaultChkBox";
         this.m_helpProviderDialog.SetShowHelp(this.m_useAsDefaultChkBox, ((bool)(resources.GetObject("m_useAsDefaultChkBox.ShowHelp"))));
         // 
         // m_propertyListChkBox
         // 
         this.m_propertyListChkBox.BackColor = System.Drawing.SystemColors.Control;
         resources.ApplyResources(this.m_propertyListChkBox, "m_propertyListChkBox");
         this.m_propertyListChkBox.Name = "m_propertyListChkBox";
         this.m_helpProviderDialog.SetShowHelp(this.m_propertyListChkBox, ((bool)(resources.GetObject("m_propertyListChkBox.ShowHelp"))));
         this.m_propertyListChkBox.UseVisualStyleBackColor = false;
         // 
         // m_commentsListChkBox
         // 
         resources.ApplyResources(this.m_commentsListChkBox, "m_commentsListChkBox");
         this.m_commentsListChkBox.Name = "m_commentsListChkBox";
         this.m_helpProviderDialog.SetShowHelp(this.m_commentsListChkBox, ((bool)(resources.GetObject("m_commentsListChkBox.ShowHelp"))));
         // 
         // m_attachedFileListChkBox
         // 
         resources.ApplyResources(this.m_attachedFileListChkBox, "m_attachedFileListChkBox");
         this.m_attachedFileListChkBox.Name = "m_attachedFileListChkBox";
         this.m_helpProviderDialog.SetShowHelp(this.m_attachedFileListChkBox, ((bool)(resources.GetObject("m_attachedFileListChkBox.ShowHelp"))));
         // 
         // m_associatedRecordslstChkBox
         // 
         resources.ApplyResources(this.m_associatedRecordslstChkBox, "m_associatedRecordslstChkBox");
         this.m_associatedRecordslstChkBox.Name = "m_associatedRecordslstChkBox";
         this.m_helpProviderDialog.SetShowHelp(this.m_associatedRecordslstChkBox, ((bool)(resources.GetObject("m_associatedRecordslstChkBox.ShowHelp"))));
         // 
         // groupBox1
         // 
         this.groupBox1.Controls.Add(this.m_routingListChkBox);
         this.groupBox1.ForeColor = System.Drawing.Color.Blue;
         resources.ApplyResources(this.groupBox1, "groupBox1");
         this.groupBox1.Name = "groupBox1";
         this.m_helpProviderDialog.SetShowHelp(this.groupBox1, ((bool)(resources.GetObject("groupBox1.ShowHelp"))));
         this.groupBox1.TabStop = false;
         // 
         // m_routingListChkBox
         // 
         this.m_routingListChkBox.ForeColor = System.Drawing.SystemColors.ControlText;
         resources.ApplyResources(this.m_routingListChkBox, "m_routingListChkBox");
         this.m_routingListChkBox.Name = "m_routingListChkBox";
         this.m_helpProviderDialog.SetShowHelp(this.m_routingListChkBox, ((bool)(resources.GetObject("m_routingListChkBox.ShowHelp"))));
         // 
         // m_doneBtn
         // 
         this.m_doneBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
         resources.ApplyResources(this.m_doneBtn, "m_doneBtn");
         this.m_doneBtn.Name = "m_doneBtn";
         this.m_helpProviderDialog.SetShowHelp(this.m_doneBtn, ((bool)(resources.GetObject("m_doneBtn.ShowHelp"))));
         this.m_doneBtn.Click += new System.EventHandler(this.m_doneBtn_Click);
         // 
         // m_cancelBtn
         // 
         this.m_cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         resources.ApplyResources(this.m_cancelBtn, "m_cancelBtn");
         this.m_cancelBtn.Name = "m_cancelBtn";
         this.m_helpProviderDialog.SetShowHelp(this.m_cancelBtn, ((bool)(resources.GetObject("m_cancelBtn.ShowHelp"))));
         this.m_cancelBtn.Click += new System.EventHandler(this.m_cancelBtn_Click);
         // 
         // m_helpBtn
         // 
         resources.ApplyResources(this.m_helpBtn, "m_helpBtn");
         this.m_helpBtn.Name = "m_helpBtn";
         this.m_helpProviderDialog.SetShowHelp(this.m_helpBtn, ((bool)(resources.GetObject("m_helpBtn.ShowHelp"))));
         this.m_helpBtn.Click += new System.EventHandler(this.m_helpBtn_Click);
         // 
         // PrintCOSummaryDialog
         // 
         this.AcceptButton = this.m_doneBtn;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.m_cancelBtn;
         this.Controls.Add(this.m_helpBtn);
         this.Controls.Add(this.m_cancelBtn);
         this.Controls.Add(this.m_doneBtn);
         this.Controls.Add(this.m_associatedRecordslstChkBox);
         this.Controls.Add(this.m_attachedFileListChkBox);
         this.Controls.Add(this.m_commentsListChkBox);
         this.Controls.Add(this.m_propertyListChkBox);
         this.Controls.Add(this.m_useAsDefaultChkBox);
         this.Controls.Add(this.m_NameTextEdit);
         this.Controls.Add(this.label1);
         this.Controls.Add(this.groupBox1);
         this.HelpKeyword = "ID_PRINTCOSUMMARY.htm";
         this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
         this.Name = "PrintCOSummaryDialog";
         this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
         this.groupBox1.ResumeLayout(false);
         this.ResumeLayout(false);
         this.PerformLayout();

      }
      #endregion

      /// <summary>
      /// Print COSummary.
      /// </summary>
      public PrintCOSummary PrintCOSummary
      {
         get { return m_printCOSummary; }
         set { m_printCOSummary = value; }
      }

	}
}
