/*
 * Exercises two change-order dialogs directly against a fresh TestServer, without the shared job
 * host. EditRoutingControl is loaded with a stored routing and its member list is edited in
 * memory. UpdateMembersAndRoles then reduces the difference to per-user lists of added and removed
 * roles. NumberingSchemesListDialog is shown with two schemes, and picking the change-order scheme
 * must yield that scheme's first generated number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Connectivity.WebServices;
using Connectivity.Explorer.ChangeOrderObjects;
using Connectivity.Services.ChangeOrder;
using PdmServer.Store;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    public class RoutingAndNumberTests
    {
        [Fact]
        public void EditRoutingControl_TurnsRoleChangesIntoAddedAndDeletedMembers()
        {
            TestServer server = new TestServer();
            User alice = server.Store.AddUser("alice", "alice@example.com");
            User bob = server.Store.AddUser("bob", "bob@example.com");
            User carol = server.Store.AddUser("carol", "carol@example.com");
            Routing routing = server.ChangeOrders.AddRouting(server.ChangeOrders.Workflows[0].Id, "Standard", true, new List<RoutingMember>
            {
                new RoutingMember { UserId = alice.Id, UserName = alice.Name, RoleIds = new long[] { 1, 3 } },
                new RoutingMember { UserId = bob.Id, UserName = bob.Name, RoleIds = new long[] { 4 } }
            });

            using (EditRoutingControl control = new EditRoutingControl())
            {
                control.Mode = RoutingMode.EDIT_ROUTING_MODE;
                control.SetRoutingData(ChangeOrderMgr.Instance.GetAllParticipantUsers(), ChangeOrderMgr.Instance.GetRoutingMembersByRoutingId(routing.Id));
                // Ids are sorted before comparison, so the order of RoutingList does not matter.
                Assert.Equal(new[] { alice.Id, bob.Id }, control.RoutingList.Select(m => m.UserId).OrderBy(id => id));

                // Alice trades the reviewer role for the approver role, bob leaves, carol comes as notified.
                control.RoutingList.Find(m => m.UserId == alice.Id).RoleData = new List<RoutingRoleDataForGrid>
                {
                    new RoutingRoleDataForGrid("Change Administrator", 1, true, true),
                    new RoutingRoleDataForGrid("Approver", 4, true, true)
                };
                control.RoutingList.RemoveAll(m => m.UserId == bob.Id);
                control.RoutingList.Add(new RoutingDataForGrid(carol.Name, carol.Id, new List<RoutingRoleDataForGrid> { new RoutingRoleDataForGrid("Notify", 5, true, true) }));
                // This computes the change against the loaded members. Alice goes from roles {1,
                // 3} to {1, 4}, so 4 is added and 3 deleted, while role 1 appears in neither list.
                // Bob's role 4 is deleted, and Carol's role 5 is added.
                control.UpdateMembersAndRoles();

                Assert.Equal(new long[] { 4 }, control.AddMembers[alice.Id].RoleData.Select(r => r.RoleId));
                Assert.Equal(new long[] { 3 }, control.DeleteMembers[alice.Id].RoleData.Select(r => r.RoleId));
                Assert.Equal(new long[] { 4 }, control.DeleteMembers[bob.Id].RoleData.Select(r => r.RoleId));
                Assert.Equal(new long[] { 5 }, control.AddMembers[carol.Id].RoleData.Select(r => r.RoleId));
                // There are exactly two added entries, Alice and Carol, so Bob, who was only
                // removed, is not among them.
                Assert.Equal(2, control.AddMembers.Count);
            }
        }

        [Fact]
        public void NumberingSchemesListDialog_GivesTheNextNumberOfTheChosenScheme()
        {
            TestServer server = new TestServer();
            // The Change orders scheme produces the fixed text ECO- followed by a four-digit
            // counter that starts at 7. The second scheme, Drawings, is registered under FILE.
            server.Store.AddNumberingScheme("Change orders", "CO",
                new FixedTxtField { FixedTxtVal = "ECO-" }, new AutogenField { Len = 4, From = 7 });
            server.Store.AddNumberingScheme("Drawings", "FILE", new AutogenField { Len = 6, From = 1 });

            using (NumberingSchemesListDialog dialog = new NumberingSchemesListDialog())
            {
                dialog.Show();
                // Single also checks that the dialog has only one combo box anywhere in its tree.
                ComboBox schemes = Find<ComboBox>(dialog).Single();
                // Only the change-order schemes are offered.
                Assert.Single(schemes.Items);
                schemes.SelectedIndex = 0;
                Find<Button>(dialog).First(b => b.Name == "m_okBtn").PerformClick();

                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                // The fixed text ECO- plus 7 padded to four digits gives ECO-0007.
                Assert.Equal("ECO-0007", dialog.ChangeOrderNumber);
            }
        }

        /// <summary>
        /// Yields every descendant of type T, depth first and in control order, and descends into
        /// matching controls as well as non-matching ones.
        /// </summary>
        private static IEnumerable<T> Find<T>(Control parent) where T : Control
        {
            foreach (Control child in parent.Controls)
            {
                if (child is T)
                {
                    yield return (T)child;
                }
                foreach (T grandChild in Find<T>(child))
                {
                    yield return grandChild;
                }
            }
        }
    }
}
