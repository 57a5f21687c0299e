using System;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.ChangeOrderFW.Admin;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Currency;
using Connectivity.Services.ChangeOrder;

namespace Connectivity.Explorer.ChangeOrderFW
{
    /// <summary>
    /// The change-order module the desktop client loads: it gives the client the change-order
    /// commands, the preview of change orders, the properties of the records tab and the two
    /// settings pages, and starts the work list at the first sign-in (the work list follows later
    /// sign-ins and sign-outs itself).
    /// </summary>
    public class ChangeOrderModule
    {
        public void Load(ExplorerApplication application)
        {
            CommandConfiguration commands = application.CommandConfiguration;
            commands.AddCommand("CO.Open", new OpenCOCommand());
            commands.AddCommand("CO.Edit", new EditCOCommand());
            commands.AddCommand("CO.Markup", new MarkupCOCommand());
            commands.AddCommand("CO.Print", new PrintCOCommand());
            commands.AddCommand("CO.GoToChangeOrder", new GoToCOObjectCommand());
            commands.AddCommand("CO.AddRelatedItems", new COAddRelatedItemCommand());
            commands.AddCommand("CO.FileCheckIn", new COFileCheckinCommand());
            commands.AddCommand("CO.FileChangeLifecycleState", new COFileChangeLifecycleStateCommand());
            commands.AddCommand("CO.ManageOwnership", new ManageOwnershipCommand());
            commands.AddCommand("CO.RecordsManageOwnership", new COAssociateManageOwnershipCommand());
            commands.AddCommand("CO.EditCut", new EditCOCutCommand());
            commands.AddCommand("CO.EditPaste", new EditCOPasteCommand());

            application.RegisterPreviewControl(typeof(ChangeOrderExplorerObject), new COPreviewTabControl());

            // The records tab finds the item-related properties of change orders by this name.
            ExplorerApp.PropertyManager.RegisterProvider(typeof(ICOAssociatedRecord),
                new MultiPropertyProvider(CORecordsTabControl.SERVICE_NAME, new PropertyProvider(Resource.IDS_CO_ITEMRELATEDUDP_NAME, ItemRelatedDefinitions)));

            application.RegisterAdminTab(new ChangeOrderAdminPage());
            application.RegisterAdminTab(new ChangeOrderGlobalAdminPage());

            VaultExplorerAppBase.Instance.AppSignin += OnFirstSignIn;
        }

        private void OnFirstSignIn(object sender, EventArgs e)
        {
            VaultExplorerAppBase.Instance.AppSignin -= OnFirstSignIn;
            // The first use makes the work list, which loads and hooks sign-in and sign-out.
            WorkListManager workList = WorkListManager.Instance;
        }

        private static PropertyDefinitionDictionary ItemRelatedDefinitions()
        {
            PropertyDefinitionDictionary definitions = new PropertyDefinitionDictionary();
            if (ConnectionManager.Instance.Connection != null)
            {
                foreach (PropertyDefinition definition in COServices.Instance.GetChangeOrderItemPropertyDefinitions(ConnectionManager.Instance.Connection))
                {
                    definitions.Add(definition);
                }
            }
            return definitions;
        }
    }
}
