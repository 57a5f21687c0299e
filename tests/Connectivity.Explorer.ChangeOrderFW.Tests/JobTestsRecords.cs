/*
 * Each test creates files, items or a change order through the shared JobHost, runs one change
 * order command by its name against records chosen in that change order, and then checks the
 * resulting state in JobHost.Store. When a command opens a dialog, the lambda passed to Run fills
 * in that dialog's controls and closes it with OK. The tests for related items and files instead
 * open the change order in an edit form through JobHost.Edit. They run the command from a
 * right-click context built by RightClickOnTheOnlyRecord, then save the form and reload the change
 * order to check the new links.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.ClientShared.Doc.Presentation.API.Dialogs;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Explorer.Framework;
using Connectivity.Services.ChangeOrder;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>The jobs on the records of a change order, run from its records tab.</summary>
    [Collection("Jobs")]
    public class JobTestsRecords
    {
        [Fact]
        public void CheckIn_ChecksInTheSelectedFilesOfTheChangeOrder()
        {
            File file = JobHost.NewFile("CheckIn.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("Check-in job", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });
            // Checking the file out to the admin is what lets the first run check it in.
            JobHost.Store.CheckOut(file.Id, JobHost.Admin.Id, "C:\\Work\\CheckIn.ipt", "here", "");

            Assert.True(JobHost.Run("CO.FileCheckin", JobHost.SelectRecords(co, "CheckIn.ipt")));

            File latest = JobHost.Store.GetLatestFile(file.MasterId);
            Assert.False(latest.CheckedOut);
            // The check-in adds a version, so the latest version number moves to 2.
            Assert.Equal(2, latest.VerNum);
            // A file not checked out leaves the command disabled.
            Assert.False(JobHost.Run("CO.FileCheckin", JobHost.SelectRecords(co, "CheckIn.ipt")));
        }

        [Fact]
        public void ChangeState_SetsTheChosenStateOnTheSelectedFiles()
        {
            File file = JobHost.NewFile("State.ipt");
            ChangeOrder co = JobHost.NewChangeOrder("State job", c => { c.FileVersionIds.Add(file.Id); c.AssociatedFileMasterIds.Add(file.MasterId); });

            Assert.True(JobHost.Run("CO.FileChangeLifecycleState", JobHost.SelectRecords(co, "State.ipt"), f =>
            {
                // Only the first combo box of the dialog is set, so the state list must be the
                // first ComboBox among its controls.
                f.Controls.OfType<ComboBox>().First().SelectedItem = "Released";
                f.DialogResult = DialogResult.OK;
            }));

            Assert.Equal("Released", JobHost.Store.GetLatestFile(file.MasterId).LfCycStateName);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ManageOwnership_GivesTheSelectedItemsAndFilesToAnotherWorkgroup(bool pairItemsAndFiles)
        {
            // The name prefix differs per theory case, so the two runs create distinct files and
            // items in the one shared store.
            string name = pairItemsAndFiles ? "Paired" : "Owned";
            File file = JobHost.NewFile(name + ".ipt");
            var item = JobHost.NewItem(name + "-1");
            ChangeOrder co = JobHost.NewChangeOrder("Records ownership job", c =>
            {
                c.FileVersionIds.Add(file.Id);
                c.AssociatedFileMasterIds.Add(file.MasterId);
                c.ItemIterationIds.Add(item.Id);
                c.AssociatedItemMasterIds.Add(item.MasterId);
            });
            Wkgrp elsewhere = JobHost.Store.Workgroups.Single(w => w.Name == "Elsewhere");
            // The checkbox is only reachable while the dialog is open, so its visibility is
            // captured inside the callback and asserted after Run returns.
            bool pairingOffered = false;

            Assert.True(JobHost.Run("CO.AssociateManageOwnership", JobHost.SelectRecords(co, name + ".ipt", name + "-1"), f =>
            {
                ManageOwnershipForm form = (ManageOwnershipForm)f;
                pairingOffered = JobHost.Field<CheckBox>(form, "m_pairItemsAndFiles").Visible;
                form.PairItemsAndFiles = pairItemsAndFiles;
                form.AssignedWorkgroup = elsewhere;
                form.DialogResult = DialogResult.OK;
            }));

            Assert.True(pairingOffered);
            // Single requires exactly one ownership entry for the file's master, and it must now
            // point to the chosen workgroup.
            Assert.Equal(elsewhere.Id, JobHost.Store.EntOwns.Single(o => o.EntId == file.MasterId).WkgrpId);
            Assert.Equal(elsewhere.Id, JobHost.Store.EntOwns.Single(o => o.EntId == item.MasterId).WkgrpId);
        }

        [Fact]
        public void AddRelatedItems_AddsTheUnreleasedChildrenOfTheSelectedItem()
        {
            var child = JobHost.NewItem("REL-2");
            var parent = JobHost.NewItem("REL-1");
            // The child is linked after both items exist, so the related-items dialog's auto add
            // can find REL-2 under REL-1.
            parent.ChildMasterIds = new[] { child.MasterId };
            ChangeOrder co = JobHost.NewChangeOrder("Related items job", c => { c.ItemIterationIds.Add(parent.Id); c.AssociatedItemMasterIds.Add(parent.MasterId); });

            Assert.True(JobHost.Edit(co, form =>
            {
                // A right click on the parent's row in the records tab.
                Assert.True(JobHost.Run("CO.AddRelatedItem", RightClickOnTheOnlyRecord(form), related =>
                {
                    JobHost.Field<Button>(related, "m_autoAddButton").PerformClick();
                    JobHost.Field<Button>(related, "m_okButton").PerformClick();
                }));
                // The added item is only stored once the form is saved, and the change order is
                // then read back by id to check it.
                Assert.True(form.SaveForm());
            }));

            Assert.Contains(child.MasterId, ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true).AssociatedItemMasterIds);
        }

        [Fact]
        public void AddRelatedFiles_AddsTheCheckedFileThatTheSelectedOneUses()
        {
            File part = JobHost.NewFile("Used.ipt");
            // The assembly is stored with an association to the part, which makes Used.ipt appear
            // as a file it uses.
            File assembly = JobHost.Store.AddFile(JobHost.Folder.Id, "User.iam", "", System.DateTime.Now, new[] { new FileAssocParam { CldFileId = part.Id } },
                FileClassification.None, false, new byte[] { 1 });
            ChangeOrder co = JobHost.NewChangeOrder("Related files job", c => { c.FileVersionIds.Add(assembly.Id); c.AssociatedFileMasterIds.Add(assembly.MasterId); });

            Assert.True(JobHost.Edit(co, form =>
            {
                // A right click on the assembly's row in the records tab.
                Assert.True(JobHost.Run("CO.AddRelatedFile", RightClickOnTheOnlyRecord(form), related =>
                {
                    TreeView tree = JobHost.Field<TreeView>(JobHost.Field<Control>(related, "m_fileRelationshipGrid"), "m_tree");
                    // The first root node holds the assembly's related files, each identified by
                    // its Tag text, and only Used.ipt is checked.
                    tree.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag.ToString() == "Used.ipt").Checked = true;
                    JobHost.Field<Button>(related, "m_okButton").PerformClick();
                }));
                Assert.True(form.SaveForm());
            }));

            Assert.Contains(part.MasterId, ChangeOrderMgr.Instance.GetChangeOrderById(co.Id, true).AssociatedFileMasterIds);
        }

        /// <summary>The records tab of the dialog shown, and a context of a right click on its one record.</summary>
        private static ExplorerCommandContext RightClickOnTheOnlyRecord(CODetailForm form)
        {
            // Index 1 selects the records tab before the context is built from it.
            JobHost.Field<TabControl>(form.TabControl, "m_tabControl").SelectedIndex = 1;
            ExplorerCommandContext context = JobHost.Select();
            context.ActiveControl = new CODetailForm.CODetailFormControlObject(form);
            context.CurrentSelectionSet = context.ActiveControl.SelectionSet;
            // Single fails unless the records tab lists exactly one record, which becomes the
            // right-clicked selection.
            context.CurrentSelectionSet.OverrideSelection = JobHost.Field<List<ICOAssociatedRecord>>(form.TabControl.RecordsTabControl, "m_associatedCORecords").Single();
            return context;
        }
    }
}
