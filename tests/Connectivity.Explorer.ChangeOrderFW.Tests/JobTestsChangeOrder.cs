/*
 * Each test drives the change order module as a user would, against the store that JobHost holds.
 * It builds items, files and change orders, runs a command through JobHost.Run or opens the edit
 * form through JobHost.Edit, and answers any modal dialog with a DialogScript block. It then reads
 * the result back through ChangeOrderMgr or the store. All the tests sit in the xUnit collection
 * "Jobs", so they never run in parallel with one another while they share ExplorerApp.Application
 * and JobHost.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Application.VaultBase;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Request.Foundation.Numbering;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using FileVersion = Connectivity.Services.Document.FileVersion;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>The jobs on one change order, each run through the module's commands and preview.</summary>
    [Collection("Jobs")]
    public class JobTestsChangeOrder
    {
        [Fact]
        public void Preview_FillsTheTabsOfTheSelectedChangeOrder()
        {
            var item = JobHost.NewItem("PRV-1");
            ChangeOrder co = JobHost.NewChangeOrder("Preview job", c => { c.ItemIterationIds.Add(item.Id); c.AssociatedItemMasterIds.Add(item.MasterId); c.Description = null; });
            // This second change order has a description and is previewed first, so the later
            // preview must replace its "Old text" rather than keep it.
            ChangeOrder described = JobHost.NewChangeOrder("Described", c => c.Description = "Old text");

            TabControl tabs = JobHost.Field<TabControl>(JobHost.Preview, "m_tabControl");
            tabs.SelectedIndex = 0;
            ExplorerApp.Application.ShowPreview(new ChangeOrderExplorerObject(described));
            // Only the last preview counts, so every check below reads the tabs of co.
            ExplorerApp.Application.ShowPreview(new ChangeOrderExplorerObject(co));
            COPreviewTabControl preview = (COPreviewTabControl)ExplorerApp.Application.ExplorerForm.PreviewControl;

            Assert.Equal("Preview job", JobHost.Field<TextBox>(preview.GeneralControl, "m_txtTitle").Text);
            Assert.Equal("", JobHost.Field<TextBox>(preview.GeneralControl, "m_boxDescription").Text);
            tabs.SelectedIndex = 1;
            // Tab 1 lists the associated item revisions, matched here by master id.
            Assert.Equal(new[] { item.MasterId }, preview.RecordsTabControl.ItemRevList.Select(r => r.MasterID));
            tabs.SelectedIndex = 4;
            Assert.Equal(2, preview.RoutingControl.AllMembers.Members.Count);
        }

        [Fact]
        public void Open_ShowsTheChangeOrderReadOnly()
        {
            ChangeOrder co = JobHost.NewChangeOrder("Open job");
            CODetailForm shown = null;

            // Run returns true once the command is enabled and has run, and the lambda keeps the
            // form it opened for the checks that follow.
            Assert.True(JobHost.Run("CO.Open", JobHost.Select(new ChangeOrderExplorerObject(co)), f => shown = (CODetailForm)f));

            Assert.Equal(ComponentMode.OPEN_READONLY_MODE, shown.Mode);
            Assert.Equal(co.Id, shown.ChangeOrder.Id);
            // Without one change order selected the command stays disabled.
            Assert.False(JobHost.Run("CO.Open", JobHost.Select()));
        }

        [Fact]
        public void EditAndSave_TheSavedChangeOrderReadsBackChanged()
        {
            var item = JobHost.NewItem("EDT-1");
            ChangeOrder co = JobHost.NewChangeOrder("Edit job", c => { c.ItemIterationIds.Add(item.Id); c.AssociatedItemMasterIds.Add(item.MasterId); });

            // Edit opens the change order in its edit form and runs the lambda inside it, and
            // SaveForm must succeed there for anything to reach the store.
            Assert.True(JobHost.Edit(co, form =>
            {
                JobHost.Field<TextBox>(form.TabControl.GeneralControl, "m_txtTitle").Text = "Edited title";
                Assert.True(form.SaveForm());
            }));

            // The change order is read back from the manager rather than from the form, so the
            // assertions see what the save stored.
            ChangeOrder saved = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
            Assert.Equal("Edited title", saved.Title);
            // The item association made at creation still holds after a save that only changed the
            // title.
            Assert.Equal(new[] { item.MasterId }, saved.AssociatedItemMasterIds);
        }

        [Fact]
        public void EditAndSave_AFileAddedInTheRecordsTabReadsBack()
        {
            File file = JobHost.NewFile("EditAdd.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("Edit files job");

            Assert.True(JobHost.Edit(co, form =>
            {
                // Tab 1 holds AddButton, and the scripted picker finds and picks "EditAdd" in the
                // dialog that the click opens.
                JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 1;
                using (new DialogScript(new[] { JobHost.FindAndPick("EditAdd") }))
                {
                    JobHost.Field<Button>(form.TabControl.RecordsTabControl, "AddButton").PerformClick();
                }
                Assert.True(form.SaveForm());
            }));

            Assert.Equal(new[] { file.MasterId }, ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true).AssociatedFileMasterIds);
        }

        [Fact]
        public void EditAndSave_AFileAttachedInTheFilesTabReadsBack()
        {
            File file = JobHost.NewFile("Attached.pdf");
            ChangeOrder co = JobHost.NewChangeOrder("Attach job");

            Assert.True(JobHost.Edit(co, form =>
            {
                JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 3;
                using (new DialogScript(new[] { JobHost.FindAndPick("Attached") }))
                {
                    JobHost.Field<Button>(form.TabControl.FilesControl, "m_attachButton").PerformClick();
                }
                Assert.True(form.SaveForm());
            }));

            Assert.Equal(new[] { file.MasterId }, ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true).AttachedFileMasterIds);
        }

        [Fact]
        public void EditAndSave_AValueOfAChangeOrderPropertyReadsBack()
        {
            // The string property for change orders is defined before the change order exists, so
            // it appears as the only row of the property grid.
            JobHost.Store.AddPropertyDefinition("Cost", "Cost", DataType.String, "", "CO");
            ChangeOrder co = JobHost.NewChangeOrder("Property job");

            Assert.True(JobHost.Edit(co, form =>
            {
                DataGridView grid = JobHost.Field<DataGridView>(form.TabControl.GeneralControl.UDPControl, "m_grid");
                // A value typed into the "Value" cell of row 0 stands for a user edit of Cost.
                grid.Rows[0].Cells["Value"].Value = "1200";
                Assert.True(form.SaveForm());
            }));

            // A second, fresh edit form reads the stored value, and Single also proves that Cost
            // is the only property item.
            Assert.True(JobHost.Edit(co, form => Assert.Equal("1200", form.TabControl.GeneralControl.UDPControl.PropertyItems.Single().Value)));
        }

        [Fact]
        public void PrintSummary_AsksForTheSectionsThenForThePrinter()
        {
            ChangeOrder co = JobHost.NewChangeOrder("Print job");

            // The lambda answers every dialog the command opens with OK, and two captions are
            // recorded: one for the section choice and one for the printer that follows.
            Assert.True(JobHost.Run("CO.Print", JobHost.Select(new ChangeOrderExplorerObject(co)), f => f.DialogResult = DialogResult.OK));

            Assert.Equal(2, DialogScript.Captions.Count);
        }

        [Fact]
        public void GoToChangeOrder_OfAFileNavigatesToItsOpenChangeOrder()
        {
            File file = JobHost.NewFile("GoTo.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("Go to job", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });
            FileVersionExplorerObject fileObject = new FileVersionExplorerObject(new FileVersion(JobHost.Store, file));

            // With a single open change order on the file, the command navigates straight to it
            // and asks nothing.
            Assert.True(JobHost.Run("Vault.GoTo.CO", JobHost.Select(fileObject)));
            Assert.Equal(co.Id, ((ChangeOrderExplorerObject)ExplorerApp.Application.NavigatedObject).ChangeOrder.Id);

            // With two open change orders the user picks one.
            ChangeOrder second = JobHost.NewChangeOrder("Go to job 2", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });
            Assert.True(JobHost.Run("Vault.GoTo.CO", JobHost.Select(fileObject), f =>
            {
                JobHost.Field<GridView>(f, "m_gridView").FocusedRowHandle = 1;
                JobHost.Field<Button>(f, "m_okButton").PerformClick();
            }));
            Assert.Equal(second.Id, ((ChangeOrderExplorerObject)ExplorerApp.Application.NavigatedObject).ChangeOrder.Id);
        }

        [Fact]
        public void CutAndPaste_MoveTextBetweenFieldsOfTheDialog()
        {
            ChangeOrder co = JobHost.NewChangeOrder("Cut job");

            Assert.True(JobHost.Edit(co, form =>
            {
                TextBox title = JobHost.Field<TextBox>(form.TabControl.GeneralControl, "m_txtTitle");
                TextBox description = JobHost.Field<TextBox>(form.TabControl.GeneralControl, "m_boxDescription");
                // The context the client makes while the dialog is the active window.
                ExplorerCommandContext context = JobHost.Select();
                // Setting the dialog as the active control makes the cut and paste commands act on
                // the text box that has focus in it.
                context.ActiveControl = new CODetailForm.CODetailFormControlObject(form);
                title.Focus();
                title.SelectAll();
                // The whole title is selected, so cutting leaves it empty and pasting into the
                // description gives back "Cut job".
                Assert.True(JobHost.Run("CO.EditCut", context));
                Assert.Equal(string.Empty, title.Text);
                description.Focus();
                Assert.True(JobHost.Run("CO.EditPaste", context));
                Assert.Equal("Cut job", description.Text);
            }));
        }

        [Fact]
        public void AddComment_WithItsEmailIsSavedWithTheChangeOrder()
        {
            ChangeOrder co = JobHost.NewChangeOrder("Comment job");

            Assert.True(JobHost.Edit(co, form =>
            {
                // Tab 2 holds the comments and their add button.
                JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 2;
                using (new DialogScript(new Action<Form>[] { dialog =>
                {
                    Button ok = JobHost.Field<Button>(dialog, "m_OkButton");
                    // An empty title is refused with a message and the dialog stays open.
                    using (new DialogScript(new Action<Form>[0]))
                    {
                        ok.PerformClick();
                    }
                    Assert.Equal(Resource.IDS_ROUTINGFORM_ERROR_MESSAGE_TITLE, DialogScript.Captions.Last());
                    Assert.True(dialog.Visible);

                    JobHost.Field<CommentActionControl>(dialog, "m_commentActionControl").Title.Text = "Looks good";
                    TextEdit emailTo = JobHost.Field<TextEdit>(JobHost.Field<EmailTabControl>(dialog, "m_emailTabControl"), "m_emailToTextEdit");
                    // An address without an @ keeps OK disabled, and a well-formed address enables
                    // it again.
                    emailTo.EditValue = "engineer at example";
                    Assert.False(ok.Enabled);
                    emailTo.EditValue = "engineer@example.com";
                    Assert.True(ok.Enabled);
                    ok.PerformClick();
                } }))
                {
                    JobHost.Field<Button>(form.TabControl.CommentsControl, "m_addCommentButton").PerformClick();
                }
                MessageEmail email = form.ChangeOrder.MsgBoard(ConnectionManager.Instance.Connection).MessageEmails.Single();
                Assert.Equal(new[] { "engineer@example.com" }, email.Recipients);
                Assert.True(form.SaveForm());
            }));

            Assert.Contains(ChangeOrderStore.For(JobHost.Store).Messages[co.Id], m => m.Title == "Looks good");
        }

        [Fact]
        public void PickNumber_FromASchemeGivesTheSavedNumber()
        {
            // The scheme joins the fixed text "ECN-" to a four-digit generated number that starts
            // at 100, so the first number is "ECN-0100".
            JobHost.Store.AddNumberingScheme("Engineering change", "CO", new FixedTxtField { FixedTxtVal = "ECN-" }, new AutogenField { Len = 4, From = 100 });
            ChangeOrder co = JobHost.NewChangeOrder("Number job");

            Assert.True(JobHost.Edit(co, form =>
            {
                using (new DialogScript(new Action<Form>[] { dialog =>
                {
                    ComboBox schemes = JobHost.Field<ComboBox>(dialog, "m_schemesComboBox");
                    schemes.SelectedItem = schemes.Items.Cast<INumberingScheme>().Single(n => n.Name == "Engineering change");
                    JobHost.Field<Button>(dialog, "m_okBtn").PerformClick();
                } }))
                {
                    JobHost.Field<Button>(form.TabControl.GeneralControl, "m_schemesBtn").PerformClick();
                }
                Assert.True(form.SaveForm());
            }));

            Assert.Equal("ECN-0100", ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true).Number);
        }

        [Fact]
        public void EditRouting_GivesAParticipantARoleOnTheChangeOrder()
        {
            ChangeOrder co = JobHost.NewChangeOrder("Routing job");

            Assert.True(JobHost.Edit(co, form =>
            {
                JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 4;
                // The scripts nest: the routing edit form opens first, and its add button then
                // opens the role form, which gets its own inner script.
                using (new DialogScript(new Action<Form>[] { editForm =>
                {
                    EditRoutingControl members = JobHost.Field<EditRoutingControl>(editForm, "editRoutingControl1");
                    // The participant row named Reviewer is selected before the add button, so the
                    // role picked next goes to that user.
                    JobHost.SelectRows(JobHost.Field<GridView>(members, "m_coParticipantsGridView"), row => ((RoutingDataForGrid)row).UserName == "Reviewer");
                    using (new DialogScript(new Action<Form>[] { roleForm =>
                    {
                        JobHost.SelectRows(JobHost.Field<GridView>(roleForm, "m_availableRoleGridView"), row => ((RoutingRoleDataForGrid)row).RoleName == "Reviewer");
                        JobHost.Field<Button>(roleForm, "m_addBtn").PerformClick();
                        JobHost.Field<Button>(roleForm, "m_ok").PerformClick();
                    } }))
                    {
                        JobHost.Field<Button>(members, "m_addBtn").PerformClick();
                    }
                    JobHost.Field<Button>(editForm, "okButton").PerformClick();
                } }))
                {
                    JobHost.Field<Button>(form.TabControl.RoutingControl, "m_editBtn").PerformClick();
                }
                Assert.True(form.SaveForm());
            }));

            RoutingMember reviewer = ChangeOrderStore.For(JobHost.Store).ChangeOrderMembers[co.Id].Single(m => m.UserId == JobHost.Reviewer.Id);
            // The reviewer ends up with exactly the one role id picked in the role form.
            Assert.Equal(new long[] { 3 }, reviewer.RoleIds);
        }

        [Fact]
        public void ManageOwnership_GivesTheChangeOrderToAnotherWorkgroup()
        {
            ChangeOrder co = JobHost.NewChangeOrder("Ownership job");
            Wkgrp elsewhere = JobHost.Store.Workgroups.Single(w => w.Name == "Elsewhere");
            DataTable results = null;

            // The two lambdas answer the forms in the order they appear: the ownership form is
            // given the workgroup and closed with OK, then the status dialog hands over its
            // results table.
            Assert.True(JobHost.Run("CO.ManageOwnership", JobHost.Select(new ChangeOrderExplorerObject(co)),
                f => { ((ManageOwnershipForm)f).AssignedWorkgroup = elsewhere; f.DialogResult = DialogResult.OK; },
                f => results = ((ManageOwnershipStatusDialog)f).Results));

            // One change order was processed, so the status table has one row.
            Assert.Equal(1, results.Rows.Count);
            // Ownership is recorded against the change order's EntityMasterId, not its Id.
            Assert.Equal(elsewhere.Id, JobHost.Store.EntOwns.Single(o => o.EntId == co.EntityMasterId).WkgrpId);
        }

        [Fact]
        public void Markup_OfAFileIsAttachedToTheChangeOrder()
        {
            File file = JobHost.NewFile("Markup.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("Markup job", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });

            Assert.True(JobHost.Run("CO.Markup", JobHost.Select(new ChangeOrderExplorerObject(co)), f =>
            {
                CODetailForm form = (CODetailForm)f;
                JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 3;
                // The file shown in the viewer, marked up there.
                FileViewMarkupControl viewer = JobHost.Field<FileViewMarkupControl>(form.TabControl.FilesControl, "m_markupControl");
                // The file is shown and marked up in the viewer, and the empty script covers any
                // dialog that the save opens.
                viewer.ShowFile(new FileVersion(JobHost.Store, file));
                viewer.CreateMarkup();
                using (new DialogScript(new Action<Form>[0]))
                {
                    Assert.True(form.SaveForm());
                }
            }));

            ChangeOrder saved = ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true);
            // The markup is saved as a new file whose name starts with "Markup-markup-", and that
            // file must be among the attached files.
            Assert.Contains(JobHost.Store.Files.Single(v => v.Name.StartsWith("Markup-markup-")).MasterId, saved.AttachedFileMasterIds);
        }

        [Fact]
        public void Detach_OfAFileTiedToAnItemIsRefused()
        {
            File file = JobHost.NewFile("Tied.ipt");
            // Passing the file id ties the new item to the file, and the change order then carries
            // that item.
            var item = JobHost.NewItem("TIE-1", file.Id);
            ChangeOrder co = JobHost.NewChangeOrder("Detach job", c => { c.ItemIterationIds.Add(item.Id); c.AssociatedItemMasterIds.Add(item.MasterId); });

            Assert.True(JobHost.Edit(co, form =>
            {
                JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 3;
                FileAttachmentControl files = form.TabControl.FilesControl.FileAndViewControl.FileAttachmentControl;
                // The list row is found through its Tag, which holds the file version with its
                // pin.
                JobHost.Field<ListView>(files, "m_list").Items.Cast<ListViewItem>().Single(i => ((FileVersionAndPin)i.Tag).File.Name == "Tied.ipt").Selected = true;
                using (new DialogScript(new Action<Form>[0]))
                {
                    // Detaching a file tied to the change order's item shows the detach message
                    // and leaves the file in the list.
                    files.DetachSelectedFiles();
                }
                Assert.Equal(Resource.DetachFileTitle, DialogScript.Captions.Last());
                Assert.Contains(files.Files, v => v.File.Name == "Tied.ipt");
            }));
        }
    }
}
