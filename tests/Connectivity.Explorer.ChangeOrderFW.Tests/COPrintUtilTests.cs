/*
 * Builds a change order with an item, a file, an attachment, a comment and a routing member, then
 * checks the lines COPrintUtil prints for a summary with and without the optional sections.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using PdmServer.Store;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    public class COPrintUtilTests
    {
        [Fact]
        public void GetReportLines_PrintsTheGeneralDataAndOnlyTheChosenSections()
        {
            TestServer server = new TestServer();
            User alice = server.Store.AddUser("alice", "alice@example.com");
            // The member's roles are printed by name after the user name, joined by "; ", as the
            // last assertion shows.
            server.ChangeOrders.AddRouting(server.ChangeOrders.Workflows[0].Id, "Standard", true, new List<RoutingMember>
            {
                new RoutingMember { UserId = alice.Id, UserName = alice.Name, RoleIds = new long[] { 1, 4 } }
            });
            ItemRevision item = server.AddItem("100001");
            FileVersion drawing = server.AddFile("bracket.idw");
            FileVersion sketch = server.AddFile("sketch.pdf");
            ChangeOrder co = server.ChangeOrders.AddChangeOrder("ECO-3", "Stronger bracket", "tester");
            co.ItemIterationIds.Add(item.IterationID);
            co.FileVersionIds.Add(drawing.VersionId);
            co.AttachedFileVersionIds.Add(sketch.VersionId);
            Message comment = new Message("alice", alice.Id) { Title = "Why", Content = "Cracks at the hole" };
            co.MsgBoard(server.Connection).CreateMessage(comment);

            COPrintUtil printUtil = new COPrintUtil(co);
            // A default summary prints the change order number as the first line and general
            // fields such as Title, but no associated records.
            List<string> general = printUtil.GetReportLines(new PrintCOSummary());
            Assert.Equal("ECO-3", general[0]);
            Assert.Contains("Title: Stronger bracket", general);
            Assert.DoesNotContain("bracket.idw", general);

            // A report title replaces the number as the first line, and each checked list adds its
            // lines: items, files, attachments, comments as title with author then content, and
            // routing members.
            List<string> all = printUtil.GetReportLines(new PrintCOSummary
            {
                ReportTitleTextEdit = "Bracket review",
                AssociatedRecordsListIsChecked = true,
                CommentsListIsChecked = true,
                AttachfileListIsChecked = true,
                RoutingListIsChecked = true
            });
            Assert.Equal("Bracket review", all[0]);
            Assert.Contains("100001", all);
            Assert.Contains("bracket.idw", all);
            Assert.Contains("sketch.pdf", all);
            Assert.Contains("Why (alice)", all);
            Assert.Contains("Cracks at the hole", all);
            Assert.Contains("alice: Change Administrator; Approver", all);
        }
    }
}
