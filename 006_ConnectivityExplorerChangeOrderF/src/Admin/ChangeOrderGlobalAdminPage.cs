/*
 * Admin-tool tab that hosts the routing definition and workflow definition controls, both built
 * and laid out from resources by InitializeComponent. Initialize hands the caller's rights to the
 * routing control first and to the workflow control second, and stops at the first failure. The
 * tab always reports itself valid and is classed as an ADMINTOOL tab, unlike ChangeOrderAdminPage,
 * which reports VAULTSETTINGS.
 */
using System.Drawing;
using Connectivity.Application.VaultBase;
using System.Drawing.Printing;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderFW.Admin.Controls;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.ChangeOrderObjects;

namespace Connectivity.Explorer.ChangeOrderFW.Admin
{
	public class ChangeOrderGlobalAdminPage : AdminTab, IAdminInitializer
	{
		#region Decalration

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_0                             31.10.2006
		private System.ComponentModel.IContainer components = null;

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_1                             31.10.2006
		private RoutingDefinitionControl			routingDefinitionControl;

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_2                             06.24.2009
		ChangeOrderWorkflowDefinitionControl changeOrderWorkflowDefinitionControl;
		#endregion

		#region Constructors

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_3                             31.10.2006
		public ChangeOrderGlobalAdminPage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
		#endregion

		#region Public methods
		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_4                             10.04.2007
		public bool Initialize(AdminToolRightsTypeEnum rightsType)
		{
			// Order matters here: when the routing control fails, the workflow control is never
			// initialized and the page reports failure.
			if(!routingDefinitionControl.Initialize(rightsType))
				return false;
			if (!changeOrderWorkflowDefinitionControl.Initialize(rightsType))
				return false;
			return(true);
		}
		#endregion

		#region AdminToolTab overrides
		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_5                             31.10.2006
		public override string Label
		{
			// The tab caption comes from the localized resource table.
			get { return Resource.ChangeOrderGlobalAdminPageName; } 
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_6                             31.10.2006
		public override string HelpKeyword
		{
			get { return "ID_CHANGEORDERGLOBAL.htm"; } 
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_7                             31.10.2006
		public override bool Valid(bool messagesOn)
		{
			// No validation is done and the base check is not consulted, so this tab's contents
			// can never make the page invalid.
			return true;
								}

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_8                             06.24.2009
		public override AdminToolRightsTypeEnum AdminTabType
		{
			// ADMINTOOL ties this page to admin-tool rights, while ChangeOrderAdminPage reports
			// VAULTSETTINGS.
			get { return AdminToolRightsTypeEnum.ADMINTOOL; } 
		}
		#endregion

		#region Component Designer generated code
		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_9                             31.10.2006
		/// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			// Only the designer container is released here; the child controls are disposed along
			// with the base control's Controls collection.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		////////////////////////////////////////////////////////////////////////
		// @mdecl ChangeOrderAdminPage_10                            31.10.2006
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangeOrderGlobalAdminPage));
			this.changeOrderWorkflowDefinitionControl = new  Connectivity.Explorer.ChangeOrderFW.Admin.Controls.ChangeOrderWorkflowDefinitionControl();
			this.routingDefinitionControl = new Connectivity.Explorer.ChangeOrderFW.Admin.RoutingDefinitionControl();
			this.SuspendLayout();
			// 
			// changeOrderWorkflowDefinitionControl
			// 
			resources.ApplyResources(this.changeOrderWorkflowDefinitionControl, "changeOrderWorkflowDefinitionControl");
			this.changeOrderWorkflowDefinitionControl.Name = "changeOrderWorkflowDefinitionControl";
			// 
			// routingDefinitionControl
			// 
			resources.ApplyResources(this.routingDefinitionControl, "routingDefinitionControl");
			this.routingDefinitionControl.Name = "routingDefinitionControl";
			// 
			// ChangeOrderGlobalAdminPage
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.changeOrderWorkflowDefinitionControl);
			this.Controls.Add(this.routingDefinitionControl);
			this.Name = "ChangeOrderGlobalAdminPage";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
