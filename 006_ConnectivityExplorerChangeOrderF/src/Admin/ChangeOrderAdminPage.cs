/*
 * Admin tab that groups four change-order settings controls, each created and positioned from the
 * page's resources in InitializeComponent. Initialize passes the caller's rights only to the
 * markup folder control and returns its result, so the other three controls get no setup call from
 * this page. Valid defers to the base tab, and AdminTabType files the page under vault settings.
 */
using System.Drawing;
using Connectivity.Application.VaultBase;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;


namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class ChangeOrderAdminPage : AdminTab, IAdminInitializer
	{
		private ChangeOrderMarkupFolderControl		m_changeOrderMarkupFolderControl;
		private ChangeOrderOptionsControl			m_changeOrderOptionsControl;
		private ChangeOrderPropertiesControl		m_propertiesControl;
		private COEnablementControl					m_coEnablementControl;
		private System.ComponentModel.Container components = null;

		public ChangeOrderAdminPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Returns false when the markup folder control cannot read its stored setting, an error
		/// that control has already shown to the user.
		/// </summary>
		public bool Initialize(AdminToolRightsTypeEnum rights)
		{
			if (!m_changeOrderMarkupFolderControl.Initialize(rights))
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderAdminPage));
			this.m_coEnablementControl = new Connectivity.Explorer.ChangeOrderFW.Admin.COEnablementControl();
			this.m_propertiesControl = new Connectivity.Explorer.ChangeOrderFW.Admin.ChangeOrderPropertiesControl();
			this.m_changeOrderOptionsControl = new Connectivity.Explorer.ChangeOrderFW.Admin.ChangeOrderOptionsControl();
			this.m_changeOrderMarkupFolderControl = new Connectivity.Explorer.ChangeOrderFW.Admin.ChangeOrderMarkupFolderControl();
			this.SuspendLayout();
			// 
			// m_coEnablementControl
			// 
			resources.ApplyResources(this.m_coEnablementControl, "m_coEnablementControl");
			this.m_coEnablementControl.Name = "m_coEnablementControl";
			// 
			// m_propertiesControl
			// 
			resources.ApplyResources(this.m_propertiesControl, "m_propertiesControl");
			this.m_propertiesControl.Name = "m_propertiesControl";
			// 
			// m_changeOrderOptionsControl
			// 
			resources.ApplyResources(this.m_changeOrderOptionsControl, "m_changeOrderOptionsControl");
			this.m_changeOrderOptionsControl.Name = "m_changeOrderOptionsControl";
			// 
			// m_changeOrderMarkupFolderControl
			// 
			resources.ApplyResources(this.m_changeOrderMarkupFolderControl, "m_changeOrderMarkupFolderControl");
			this.m_changeOrderMarkupFolderControl.Name = "m_changeOrderMarkupFolderControl";
			// 
			// ChangeOrderAdminPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.m_coEnablementControl);
			this.Controls.Add(this.m_propertiesControl);
			this.Controls.Add(this.m_changeOrderOptionsControl);
			this.Controls.Add(this.m_changeOrderMarkupFolderControl);
			this.Name = "ChangeOrderAdminPage";
			this.ResumeLayout(false);

		}
		#endregion

		// AdminTab
		public override string Label
		{
			get { return Resource.IDS_CHANGEORDERADMINTAB_TITLE; } 
		}

		// AdminTab
		public override string HelpKeyword
		{
			get { return "ID_changeOrderAdminPage.htm"; } 
		}

		// AdminTab
		public override bool Valid(bool messagesOn)
		{
			return base.Valid(messagesOn);
		}

		// AdminTab
		public override AdminToolRightsTypeEnum AdminTabType
		{
			get { return AdminToolRightsTypeEnum.VAULTSETTINGS; } 
		}
	}
}
