/*
 * Modal settings dialog whose single check box is read and written through IsUnanimous. Done and
 * Cancel set DialogResult, which closes the dialog and tells the caller whether to apply the
 * value.
 */
namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class RoutingSettingsDialog : Connectivity.Explorer.Framework.ExplorerDialog
	{
		private System.Windows.Forms.Button m_help;
		private System.Windows.Forms.Button m_cancel;
		private System.Windows.Forms.Button m_done;
        private CheckBox checkBox1;
        private System.ComponentModel.Container components = null;
      
		public RoutingSettingsDialog()
		{
			InitializeComponent();			
		}

        /// <summary>
        /// Reads and writes the check box directly, so a value set before showing becomes its
        /// initial state and is read back after closing.
        /// </summary>
        public bool IsUnanimous 
        {
            get { return this.checkBox1.Checked; }
            set { this.checkBox1.Checked = value; }
        }       

		#region Dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}				
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RoutingSettingsDialog));
            this.m_help = new System.Windows.Forms.Button();
            this.m_cancel = new System.Windows.Forms.Button();
            this.m_done = new System.Windows.Forms.Button();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // m_help
            // 
            resources.ApplyResources(this.m_help, "m_help");
            this.m_help.Name = "m_help";
            this.m_helpProviderDialog.SetShowHelp(this.m_help, ((bool)(resources.GetObject("m_help.ShowHelp"))));
            this.m_help.Click += new System.EventHandler(this.m_help_Click);
            // 
            // m_cancel
            // 
            this.m_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.m_cancel, "m_cancel");
            this.m_cancel.Name = "m_cancel";
            this.m_helpProviderDialog.SetShowHelp(this.m_cancel, ((bool)(resources.GetObject("m_cancel.ShowHelp"))));
            this.m_cancel.Click += new System.EventHandler(this.m_cancel_Click);
            // 
            // m_done
            // 
            resources.ApplyResources(this.m_done, "m_done");
            this.m_done.Name = "m_done";
            this.m_helpProviderDialog.SetShowHelp(this.m_done, ((bool)(resources.GetObject("m_done.ShowHelp"))));
            this.m_done.Click += new System.EventHandler(this.m_done_Click);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.m_helpProviderDialog.SetShowHelp(this.checkBox1, ((bool)(resources.GetObject("checkBox1.ShowHelp"))));
            // 
            // RoutingSettingsDialog
            // 
            this.AcceptButton = this.m_done;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.m_cancel;
            this.Controls.Add(this.m_help);
            this.Controls.Add(this.m_cancel);
            this.Controls.Add(this.m_done);
            this.Controls.Add(this.checkBox1);
            this.HelpKeyword = "ID_pscoroutingsettingsref.htm";
            this.m_helpProviderDialog.SetHelpKeyword(this, resources.GetString("$this.HelpKeyword"));
            this.m_helpProviderDialog.SetHelpNavigator(this, ((System.Windows.Forms.HelpNavigator)(resources.GetObject("$this.HelpNavigator"))));
            this.Name = "RoutingSettingsDialog";
            this.m_helpProviderDialog.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
            this.ResumeLayout(false);

		}
		#endregion

        private void m_done_Click(object sender, System.EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, so no explicit Close is needed.
            this.DialogResult = DialogResult.OK;
        }

        private void m_cancel_Click(object sender, System.EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void m_help_Click(object sender, System.EventArgs e)
        {
            ShowHelp();            
        }
	}
}
