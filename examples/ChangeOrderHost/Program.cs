using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderFW;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace ChangeOrderHost
{
    /// <summary>
    /// Does the PDM desktop client's part for the change-order module: a server with users, a
    /// routing, items, files and two change orders; sign-in; the module loaded; the explorer window
    /// listing the change orders and files with the preview below, the module's commands for the
    /// selection on the "Change Order" menu (and on a right click inside the change-order dialog),
    /// and the settings pages on the "Admin" menu.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            PdmStore store = PdmStore.ForServer("localhost");
            User admin = store.AddUser("Administrator", "administrator@localhost", 222);
            User engineer = store.AddUser("Engineer", "engineer@localhost", 222);
            User reviewer = store.AddUser("Reviewer", "reviewer@localhost");
            Connection connection = new Connection("localhost", "Vault", admin.Id, admin.Name);
            Seed(store, admin, engineer, reviewer);

            ExplorerApplication application = ExplorerApp.Application;
            new ChangeOrderModule().Load(application);
            VaultExplorerAppBase.Instance.SignIn(connection);

            ExplorerView view = new ExplorerView(store);
            application.ExplorerForm.ViewControl = view;
            application.ExplorerForm.Text = application.Title;
            application.ExplorerForm.MainMenuStrip = BuildMenu(application);
            application.ExplorerForm.Controls.Add(application.ExplorerForm.MainMenuStrip);
            application.DataChange += (sender, e) => view.Refill(e.ChangeList.Updates.Select(update => update.Object));
            application.ExplorerForm.FormClosing += delegate { VaultExplorerAppBase.Instance.SignOut(); };
            Application.AddMessageFilter(new DialogMenuFilter());
            view.Fill();
            Application.Run(application.ExplorerForm);
        }

        private static void Seed(PdmStore store, User admin, User engineer, User reviewer)
        {
            // Two workgroups, so that ownership can be handed on.
            store.AddWorkgroup("Here", true);
            store.AddWorkgroup("Elsewhere", false);
            Folder folder = store.AddFolder("Designs", store.Root.Id, false);
            File bracket = store.AddFile(folder.Id, "Bracket.ipt", "", DateTime.Now, null, FileClassification.None, false, new byte[] { 1 });
            File plate = store.AddFile(folder.Id, "Plate.ipt", "", DateTime.Now, null, FileClassification.None, false, new byte[] { 2 });
            File spec = store.AddFile(folder.Id, "Spec.pdf", "", DateTime.Now, null, FileClassification.None, false, new byte[] { 3 });
            // An assembly that uses both parts, so that adding related files has something to offer.
            File frame = store.AddFile(folder.Id, "Frame.iam", "", DateTime.Now,
                new[] { new FileAssocParam { CldFileId = bracket.Id, Typ = AssociationType.Dependency }, new FileAssocParam { CldFileId = plate.Id, Typ = AssociationType.Dependency } },
                FileClassification.None, false, new byte[] { 4 });
            // Checked out to the signed-in user, so that it can be checked in from its change order.
            store.CheckOut(plate.Id, admin.Id, "C:\\Work\\Designs\\Plate.ipt", Environment.MachineName, "");
            // A property of change orders, so that the Properties grid of the general tab has a row.
            store.AddPropertyDefinition("Cost", "Cost", DataType.String, "", "CO");
            store.AddNumberingScheme("Change orders", "CO", new FixedTxtField { FixedTxtVal = "ECO-" }, new AutogenField { Len = 4, From = 1 });
            Item bracketItem = AddItem(store, "100001", "Bracket", bracket.Id);
            Item plateItem = AddItem(store, "100002", "Plate", plate.Id);
            // A child of the bracket, so that adding related items has something to offer.
            bracketItem.ChildMasterIds = new[] { AddItem(store, "100003", "Bracket specification", spec.Id).MasterId };

            ChangeOrderStore changeOrders = ChangeOrderStore.For(store);
            Workflow workflow = changeOrders.Workflows.Find(w => w.IsDefault);
            changeOrders.AddRouting(workflow.Id, "Standard", true, new List<RoutingMember>
            {
                new RoutingMember { UserId = admin.Id, UserName = admin.Name, RoleIds = new long[] { 1 } },
                new RoutingMember { UserId = engineer.Id, UserName = engineer.Name, RoleIds = new long[] { 2 } },
                new RoutingMember { UserId = reviewer.Id, UserName = reviewer.Name, RoleIds = new long[] { 3, 4 } }
            });
            ChangeOrder first = changeOrders.AddChangeOrder("CO-0001", "Thicker bracket", admin.Name);
            first.Description = "The bracket bends under load.";
            first.ItemIterationIds.Add(bracketItem.Id);
            first.AssociatedItemMasterIds.Add(bracketItem.MasterId);
            first.FileVersionIds.Add(frame.Id);
            first.AssociatedFileMasterIds.Add(frame.MasterId);
            ChangeOrder second = changeOrders.AddChangeOrder("CO-0002", "New plate material", engineer.Name);
            second.FileVersionIds.Add(plate.Id);
            second.AssociatedFileMasterIds.Add(plate.MasterId);
            second.ItemIterationIds.Add(plateItem.Id);
            second.AssociatedItemMasterIds.Add(plateItem.MasterId);
        }

        private static Item AddItem(PdmStore store, string number, string title, long fileId)
        {
            Item item = new Item { Id = store.NewId(), ItemNum = number, Title = title, LfCycStateName = "Work in Progress",
                                   FileIds = new[] { fileId }, AttachmentIds = new long[0], ChildMasterIds = new long[0] };
            item.MasterId = item.Id;
            store.Items.Add(item);
            return item;
        }

        private static MenuStrip BuildMenu(ExplorerApplication application)
        {
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem commands = new ToolStripMenuItem("Change Order");
            commands.DropDownItems.Add("(none)");
            commands.DropDownOpening += delegate
            {
                commands.DropDownItems.Clear();
                AddCommandItems(commands.DropDownItems, application.CreateCommandContext(), ChangeOrderModule.ViewContextMenu);
            };
            ToolStripMenuItem admin = new ToolStripMenuItem("Admin");
            admin.DropDownItems.Add("PDM settings...", null, delegate { ShowAdminPages(AdminToolRightsTypeEnum.VAULTSETTINGS); });
            admin.DropDownItems.Add("Global settings...", null, delegate { ShowAdminPages(AdminToolRightsTypeEnum.ADMINTOOL); });
            menu.Items.Add(commands);
            menu.Items.Add(admin);
            return menu;
        }

        /// <summary>The commands offered for the context, each enabled as its OnUpdate says.</summary>
        private static void AddCommandItems(ToolStripItemCollection items, ExplorerCommandContext context, params string[] menuIds)
        {
            ExplorerApplication application = ExplorerApp.Application;
            List<string> ids = new List<string>();
            foreach (string menuId in menuIds)
            {
                ids.AddRange(application.GetCommandIds(context, menuId).FindAll(id => !ids.Contains(id)));
            }
            foreach (string id in ids)
            {
                ExplorerCommand command = application.CommandConfiguration.GetCommand(id);
                ExplorerCommand.CommandState state = application.GetCommandState(command, context);
                if (state.Visible)
                {
                    ToolStripItem item = items.Add(id, null, delegate { Run(command, context); });
                    item.Enabled = state.Enabled;
                }
            }
        }

        private static void Run(ExplorerCommand command, ExplorerCommandContext context)
        {
            try
            {
                ExplorerApp.Application.RunCommand(command, context);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, command.GetType().Name);
            }
        }

        /// <summary>The settings dialog of the given rights: every registered page of that kind, initialized.</summary>
        private static void ShowAdminPages(AdminToolRightsTypeEnum rights)
        {
            using (Form dialog = new Form { Text = rights.ToString(), Width = 760, Height = 800 })
            {
                TabControl tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (AdminTab page in ExplorerApp.Application.AdminTabs)
                {
                    IAdminInitializer initializer = page as IAdminInitializer;
                    if (page.AdminTabType == rights && (initializer == null || initializer.Initialize(rights)))
                    {
                        TabPage tab = new TabPage(page.Label);
                        page.Dock = DockStyle.Fill;
                        tab.Controls.Add(page);
                        tabs.TabPages.Add(tab);
                    }
                }
                dialog.Controls.Add(tabs);
                dialog.ShowDialog(ExplorerApp.Application.ExplorerForm);
                // The pages belong to the client and outlive the dialog.
                foreach (TabPage tab in tabs.TabPages)
                {
                    tab.Controls.Clear();
                }
            }
        }

        /// <summary>
        /// A right click inside a change-order dialog shows the commands for its active control: the
        /// records commands and the edit menu. A right click in the records tab of the preview shows
        /// the records commands for the records selected there.
        /// </summary>
        private class DialogMenuFilter : IMessageFilter
        {
            private const int WM_RBUTTONDOWN = 0x204;
            private const int WM_RBUTTONUP = 0x205;

            public bool PreFilterMessage(ref System.Windows.Forms.Message m)
            {
                Control control = m.Msg == WM_RBUTTONDOWN || m.Msg == WM_RBUTTONUP ? Control.FromHandle(m.HWnd) : null;
                CODetailForm form = control != null ? control.FindForm() as CODetailForm : null;
                // In a text box of the dialog the module's menu stands alone: the text box gets
                // neither half of the click, so it keeps its selection and opens no menu of its own.
                bool inTextBox = form != null && control is TextBoxBase;
                if (m.Msg == WM_RBUTTONDOWN)
                {
                    return inTextBox;
                }
                COPreviewTabControl preview = null;
                for (Control parent = control; preview == null && parent != null; parent = parent.Parent)
                {
                    preview = parent as COPreviewTabControl;
                }
                ExplorerCommandContext context = new ExplorerCommandContext(false);
                if (form != null)
                {
                    context.ActiveControl = new CODetailForm.CODetailFormControlObject(form);
                    context.DynamicContext["COForm"] = form;
                }
                else if (preview != null && preview.SelectionSet != null)
                {
                    context.ActiveControl = preview;
                }
                else
                {
                    return false;
                }
                context.CurrentSelectionSet = context.ActiveControl.SelectionSet;
                ContextMenuStrip menu = new ContextMenuStrip();
                AddCommandItems(menu.Items, context, form != null ? new[] { ChangeOrderModule.RecordsContextMenu, ChangeOrderModule.EditMenu } : new[] { ChangeOrderModule.RecordsContextMenu });
                menu.Show(Cursor.Position);
                return inTextBox;
            }
        }
    }
}
