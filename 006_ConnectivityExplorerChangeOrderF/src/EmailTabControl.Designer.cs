namespace Connectivity.Explorer.ChangeOrderFW
{
    partial class EmailTabControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EmailTabControl));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.m_subjectTextBox = new System.Windows.Forms.TextBox();
            this.m_emailBodyTextBox = new System.Windows.Forms.TextBox();
            this.m_errorProvider = new Connectivity.Common.ExtendedErrorProvider();
            this.m_emailToTextEdit = new DevExpress.XtraEditors.TextEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_emailToTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // m_subjectTextBox
            // 
            resources.ApplyResources(this.m_subjectTextBox, "m_subjectTextBox");
            this.m_subjectTextBox.Name = "m_subjectTextBox";
            this.m_subjectTextBox.TextChanged += new System.EventHandler(this.m_subjectTextBox_TextChanged);
            // 
            // m_emailBodyTextBox
            // 
            this.m_emailBodyTextBox.AcceptsReturn = true;
            resources.ApplyResources(this.m_emailBodyTextBox, "m_emailBodyTextBox");
            this.m_emailBodyTextBox.Name = "m_emailBodyTextBox";
            // 
            // m_errorProvider
            // 
            this.m_errorProvider.ContainerControl = this;
            // 
            // m_emailToTextEdit
            // 
            resources.ApplyResources(this.m_emailToTextEdit, "m_emailToTextEdit");
            this.m_emailToTextEdit.Name = "m_emailToTextEdit";
            this.m_emailToTextEdit.EditValueChanged += new System.EventHandler(this.m_emailToTextEdit_EditValueChanged);
            this.m_emailToTextEdit.Leave += new System.EventHandler(this.m_emailToTextEdit_Leave);
            this.m_emailToTextEdit.Enter += new System.EventHandler(this.m_emailToTextEdit_Enter);
            // 
            // EmailTabControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.m_emailToTextEdit);
            this.Controls.Add(this.m_emailBodyTextBox);
            this.Controls.Add(this.m_subjectTextBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Name = "EmailTabControl";
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.EmailTabControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.m_errorProvider)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_emailToTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox m_subjectTextBox;
        private System.Windows.Forms.TextBox m_emailBodyTextBox;
        private Connectivity.Common.ExtendedErrorProvider m_errorProvider;
        private DevExpress.XtraEditors.TextEdit m_emailToTextEdit;
    }
}
