/*
 * Drives the module's settings pages through their private controls, read with JobHost.Field, and
 * then checks the result on the test server through COServices, the web service manager or
 * ChangeOrderStore. ShowPage forces JobHost's one-time setup, takes the single registered tab of
 * the requested type, initializes it and hosts it in a shown form. Each dialog a click opens is
 * answered by a DialogScript. Only the innermost running script acts, so a script started inside a
 * step handles the dialog that this step's click opens, and the outer script closes its own window
 * afterwards. The tests share JobHost.Store and run in the non-parallel Jobs collection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.Explorer.Admin;
using Connectivity.Explorer.ChangeOrderFW.Admin;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>The settings pages the module registered, shown as the settings dialog shows them.</summary>
    [Collection("Jobs")]
    public class JobTestsAdmin
    {
        private static T ShowPage<T>(Form host) where T : AdminTab, IAdminInitializer
        {
            // Reading Store runs JobHost's lazy setup: users, the default routing, the loaded
            // module and the sign-in. The module must be loaded before AdminTabs is read.
            JobHost.Store.ToString();
            // Single fails the test if the module registered no page of this type, or more than
            // one.
            T page = ExplorerApp.Application.AdminTabs.OfType<T>().Single();
            // The page is initialized with its own tab type and must report success before its
            // controls are used.
            Assert.True(page.Initialize(page.AdminTabType));
            host.Controls.Add(page);
            // The page sits on a visible form, so its controls are created and can take clicks and
            // focus.
            host.Show();
            return page;
        }

        [Fact]
        public void PdmSettingsPage_SavesEachSettingOnTheServer()
        {
            using (Form host = new Form())
            {
                ChangeOrderAdminPage page = ShowPage<ChangeOrderAdminPage>(host);
                var connection = ConnectionManager.Instance.Connection;

                ChangeOrderMarkupFolderControl markup = JobHost.Field<ChangeOrderMarkupFolderControl>(page, "m_changeOrderMarkupFolderControl");
                JobHost.Field<RadioButton>(markup, "m_userSelectedMarkupFolder").Checked = true;
                // Checking the radio button alone stores the choice; no save button is clicked
                // before the server is read.
                Assert.Equal(ChangeOrderMarkupFolderConfig.UserSelectedFolder, COServices.Instance.GetChangeOrderMarkupFolderConfiguration(connection));
                JobHost.Field<RadioButton>(markup, "m_sourceFileMarkupFolder").Checked = true;
                // Initializing again reloads the page from the server. The source-file button is
                // still checked afterwards, which shows that the second choice was stored as well.
                Assert.True(page.Initialize(page.AdminTabType));
                Assert.True(JobHost.Field<RadioButton>(markup, "m_sourceFileMarkupFolder").Checked);

                ChangeOrderOptionsControl options = JobHost.Field<ChangeOrderOptionsControl>(page, "m_changeOrderOptionsControl");
                // The step checks the box, and the script then closes the lifecycle dialog,
                // because the step left it open.
                using (new DialogScript(new Action<Form>[] { f => JobHost.Field<CheckBox>(f, "m_checkBoxControlFileLifecycle").Checked = true }))
                {
                    JobHost.Field<Button>(options, "m_restrictLifecycleButton").PerformClick();
                }
                // Checking the box must move the file lifecycle restriction on the server away
                // from Unrestricted.
                Assert.NotEqual(RestrictLifecycleChange.Unrestricted, connection.WebServiceManager.DocumentServiceExtensions.GetRestrictFileLifeCycleStateChangeToChangeOrder());
                // The second pass unchecks the box. Its effect on the server is not asserted.
                using (new DialogScript(new Action<Form>[] { f => JobHost.Field<CheckBox>(f, "m_checkBoxControlFileLifecycle").Checked = false }))
                {
                    JobHost.Field<Button>(options, "m_restrictLifecycleButton").PerformClick();
                }

                // The email dialog's subject is set and Apply is clicked inside the step; the
                // script closes the dialog after the step.
                using (new DialogScript(new Action<Form>[] { f =>
                {
                    JobHost.Field<Foundation.Admin.EmailTemplateControl>(f, "m_emailTemplateControl").Subject = "Change order {Number} needs you";
                    JobHost.Field<Button>(f, "m_applyButton").PerformClick();
                } }))
                {
                    JobHost.Field<Button>(options, "m_emailButton").PerformClick();
                }
                // The placeholder {Number} is stored as typed, not expanded.
                Assert.Equal("Change order {Number} needs you", connection.WebServiceManager.ChangeOrderService.GetEmailTemplate().Subject);

                CheckBox items = JobHost.Field<CheckBox>(JobHost.Field<COEnablementControl>(page, "m_coEnablementControl"), "m_itemsCheckBox");
                // Toggling the items check box updates ItemCOUIEnablementCache at once, in both
                // directions.
                items.Checked = false;
                Assert.False(ItemCOUIEnablementCache.Instance.ItemEnabled);
                items.Checked = true;
                Assert.True(ItemCOUIEnablementCache.Instance.ItemEnabled);
            }
        }

        [Fact]
        public void RoutingDefinitions_AreAddedMadeDefaultAndDeleted()
        {
            using (Form host = new Form())
            {
                ChangeOrderGlobalAdminPage page = ShowPage<ChangeOrderGlobalAdminPage>(host);
                // The Routings button opens the routing dialog used by both passes below.
                Button routings = JobHost.Field<Button>(JobHost.Field<RoutingDefinitionControl>(page, "routingDefinitionControl"), "m_routingsButton");
                ChangeOrderStore store = ChangeOrderStore.For(JobHost.Store);
                // JobHost sets up a single default routing, so Single finds exactly one here.
                string standard = store.Routings.Single(r => r.IsDefault).Name;

                // Nested scripts: the outer one answers the routing dialog f, and the inner one
                // answers the edit dialog e that f's Add button opens, naming the new routing
                // Quick.
                using (new DialogScript(new Action<Form>[] { f =>
                {
                    using (new DialogScript(new Action<Form>[] { e =>
                    {
                        JobHost.Field<TextBox>(e, "m_NameTextEdit").Text = "Quick";
                        JobHost.Field<Button>(e, "m_doneBtn").PerformClick();
                    } }))
                    {
                        JobHost.Field<Button>(f, "m_addBtn").PerformClick();
                    }
                    // Dragged from all routings onto the active ones.
                    JobHost.Field<GridView>(f, "m_allRoutingGridView").FocusedRowHandle = Row(f, "m_allRoutingGridView", "Quick");
                    // A drop is simulated by setting the private drag flag and calling the drop
                    // handler directly, with a null sender and a DataObject wrapping Quick's row
                    // object from the all-routings grid.
                    f.GetType().GetField("m_allRoutingGridDrag", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(f, true);
                    object icon = JobHost.Field<GridView>(f, "m_allRoutingGridView").GetRow(Row(f, "m_allRoutingGridView", "Quick"));
                    f.GetType().GetMethod("m_activeRoutingGridControl_DragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(f, new object[] { null, new DragEventArgs(new DataObject(icon), 0, 0, 0, DragDropEffects.All, DragDropEffects.Move) });
                    // Quick has to be among the active routings before MakeDefault can find it in
                    // the active grid.
                    MakeDefault(f, "Quick");
                    JobHost.Field<Button>(f, "m_doneBtn").PerformClick();
                } }))
                {
                    routings.PerformClick();
                }
                // After Done, the store must hold Quick as the default routing.
                Assert.True(store.Routings.Single(r => r.Name == "Quick").IsDefault);

                using (new DialogScript(new Action<Form>[] { f =>
                {
                    // Standard is made the default again before Quick is deleted, so Quick is no
                    // longer the default when Delete is clicked.
                    MakeDefault(f, standard);
                    JobHost.Field<GridControl>(f, "m_allRoutingGrid").Focus();
                    JobHost.Field<GridView>(f, "m_allRoutingGridView").FocusedRowHandle = Row(f, "m_allRoutingGridView", "Quick");
                    // Delete asks for confirmation; that message box is answered Yes by an inner
                    // script.
                    using (new DialogScript(new Action<Form>[] { m => m.DialogResult = DialogResult.Yes }))
                    {
                        JobHost.Field<Button>(f, "m_deleteBtn").PerformClick();
                    }
                    JobHost.Field<Button>(f, "m_doneBtn").PerformClick();
                } }))
                {
                    routings.PerformClick();
                }
                // The store must again hold Standard as the default, and Quick must be gone.
                Assert.True(store.Routings.Single(r => r.Name == standard).IsDefault);
                Assert.DoesNotContain(store.Routings, r => r.Name == "Quick");
            }
        }

        /// <summary>
        /// Focuses the active-routings grid and the row of the named routing there, then clicks
        /// Default.
        /// </summary>
        private static void MakeDefault(Form routingForm, string name)
        {
            JobHost.Field<GridControl>(routingForm, "m_activeRoutingGridControl").Focus();
            JobHost.Field<GridView>(routingForm, "m_activeRoutingGridView").FocusedRowHandle = Row(routingForm, "m_activeRoutingGridView", name);
            JobHost.Field<Button>(routingForm, "m_defaultBtn").PerformClick();
        }

        /// <summary>The row of the grid that shows the routing of that name.</summary>
        private static int Row(Form routingForm, string gridView, string name)
        {
            // The grid view is read from the named private field of the dialog.
            GridView view = JobHost.Field<GridView>(routingForm, gridView);
            for (int row = 0; row < view.RowCount; row++)
            {
                object icon = view.GetRow(row);
                // Each row object has a Name property that holds a Routing, and the routing's own
                // Name is what gets compared. A row of any other shape fails the cast.
                if (((Routing)icon.GetType().GetProperty("Name").GetValue(icon, null)).Name == name)
                {
                    return row;
                }
            }
            // -1 when no row matches. Callers pass the result straight to FocusedRowHandle.
            return -1;
        }

        [Fact]
        public void RoutingDefinition_WithAUserNotAllowedInItsRolesIsHeldBack()
        {
            using (Form host = new Form())
            {
                ChangeOrderGlobalAdminPage page = ShowPage<ChangeOrderGlobalAdminPage>(host);
                // Four windows nest here: the routing dialog, the edit dialog opened by its Add
                // button, the role dialog opened by the member Add button, and the warning opened
                // by Done. Each has its own script.
                using (new DialogScript(new Action<Form>[] { f =>
                {
                    using (new DialogScript(new Action<Form>[] { e =>
                    {
                        JobHost.Field<TextBox>(e, "m_NameTextEdit").Text = "Self approval";
                        EditRoutingControl members = JobHost.Field<EditRoutingControl>(e, "editRoutingControl1");
                        // Only Engineer's row is selected, so the roles chosen next go to that
                        // user.
                        JobHost.SelectRows(JobHost.Field<GridView>(members, "m_coParticipantsGridView"), row => ((RoutingDataForGrid)row).UserName == "Engineer");
                        using (new DialogScript(new Action<Form>[] { roleForm =>
                        {
                            // Roles 2 and 4 are both selected and added in one pass before OK.
                            JobHost.SelectRows(JobHost.Field<GridView>(roleForm, "m_availableRoleGridView"), row => ((RoutingRoleDataForGrid)row).RoleId == 2 || ((RoutingRoleDataForGrid)row).RoleId == 4);
                            JobHost.Field<Button>(roleForm, "m_addBtn").PerformClick();
                            JobHost.Field<Button>(roleForm, "m_ok").PerformClick();
                        } }))
                        {
                            JobHost.Field<Button>(members, "m_addBtn").PerformClick();
                        }
                        // The warning is answered No: the routing is not added and the dialog stays open.
                        using (new DialogScript(new Action<Form>[] { warning => warning.DialogResult = DialogResult.No }))
                        {
                            JobHost.Field<Button>(e, "m_doneBtn").PerformClick();
                        }
                        // Captions is not cleared by this test, but the warning is the latest
                        // window seen, so Last reads its caption.
                        Assert.Equal(Resource.IDS_MESSAGE_WARNING, DialogScript.Captions.Last());
                        // Because the warning was answered No, the edit dialog is still open. The
                        // script that ran this step closes it afterwards.
                        Assert.True(e.Visible);
                    } }))
                    {
                        JobHost.Field<Button>(f, "m_addBtn").PerformClick();
                    }
                } }))
                {
                    JobHost.Field<Button>(JobHost.Field<RoutingDefinitionControl>(page, "routingDefinitionControl"), "m_routingsButton").PerformClick();
                }
                // The store must hold no routing named Self approval.
                Assert.DoesNotContain(ChangeOrderStore.For(JobHost.Store).Routings, r => r.Name == "Self approval");
            }
        }
    }
}
