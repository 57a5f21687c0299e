using System;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderFW.Admin;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;

namespace Connectivity.Explorer.ChangeOrderFW
{
	/// <summary>
	/// The change-order module the PDM desktop client loads. It registers the change-order
	/// commands, the properties of change-order records, the preview of change orders and the two
	/// settings pages, and starts the work list at sign-in; the work list then follows sign-in and
	/// sign-out by itself.
	/// </summary>
	public class ChangeOrderModule : IExplorerModule
	{
		/// <summary>Menu of the main view that holds the change-order commands without an object type.</summary>
		public const string ViewContextMenu = "CO.ViewContextMenu";

		/// <summary>Menu of the records tab of the change-order dialog.</summary>
		public const string RecordsContextMenu = "CO.RecordsContextMenu";

		/// <summary>Edit menu of the change-order dialog.</summary>
		public const string EditMenu = "CO.EditMenu";

		public void Load(ExplorerApplication application)
		{
			// Commands with [AssociatedObjectType] are offered for the object types they name; the
			// others, and those that act on records or files rather than on the selected change
			// order, are bound by their ids to the menus below.
			CommandConfiguration commands = application.CommandConfiguration;
			commands.AddCommand("CO.Open", new OpenCOCommand());
			commands.AddCommand("CO.Edit", new EditCOCommand());
			commands.AddCommand("CO.Markup", new MarkupCOCommand());
			commands.AddCommand("CO.Print", new PrintCOCommand());
			commands.AddCommand("Vault.GoTo.CO", new GoToCOObjectCommand());
			commands.AddCommand("CO.AddRelatedItem", new COAddRelatedItemCommand());
			commands.AddCommand("CO.AddRelatedFile", new COAddRelatedFileCommand());
			commands.AddCommand("CO.FileCheckin", new COFileCheckinCommand());
			commands.AddCommand("CO.FileChangeLifecycleState", new COFileChangeLifecycleStateCommand());
			commands.AddCommand("CO.ManageOwnership", new ManageOwnershipCommand());
			commands.AddCommand("CO.AssociateManageOwnership", new COAssociateManageOwnershipCommand());
			commands.AddCommand("CO.EditCut", new EditCOCutCommand());
			commands.AddCommand("CO.EditPaste", new EditCOPasteCommand());
			commands.AddMenuCommands(ViewContextMenu, "CO.Open", "CO.ManageOwnership", "Vault.GoTo.CO");
			commands.AddMenuCommands(RecordsContextMenu, "CO.AssociateManageOwnership", "CO.FileCheckin", "CO.AddRelatedItem", "CO.AddRelatedFile");
			commands.AddMenuCommands(EditMenu, "CO.EditCut", "CO.EditPaste");

			// The records grid finds the item-related properties by the provider's name.
			ExplorerApp.PropertyManager.RegisterProvider(typeof(ICOAssociatedRecord), new MultiPropertyProvider(Resource.Any,
				new PropertyProvider(Resource.IDS_CO_ITEMRELATEDUDP_NAME, () => PropertyManager.UserDefinedDefinitions("COITEM"))));
			application.RegisterPreviewControl(typeof(ChangeOrderExplorerObject), new COPreviewTabControl());
			application.RegisterAdminTab(new ChangeOrderAdminPage());
			application.RegisterAdminTab(new ChangeOrderGlobalAdminPage());

			VaultExplorerAppBase.Instance.AppSignin += new EventHandler(OnSignIn);
		}

		private void OnSignIn(object sender, EventArgs e)
		{
			// The first sign-in makes the manager, which loads the work list, starts its timer and
			// hooks sign-in and sign-out; a load already running makes this Reload do nothing.
			WorkListManager.Instance.Reload();
		}
	}
}
