/*
 * Tests the change order's associated-record viewers and selection helpers over records on a test
 * server. The first test takes one viewer through load, add and remove and checks that the change
 * order's iteration, version and master id lists follow each step; the second reads file and item
 * records from an explorer selection, keeps the latest version of each file and checks the
 * check-out state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Connectivity.Explorer.Document;
using Connectivity.Explorer.Framework;
using Connectivity.Explorer.Item;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using Xunit;

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    public class COAssociatedRecordsTests
    {
        [Fact]
        public void Viewers_LoadAddAndRemoveRecordsAndKeepTheChangeOrderIdsInStep()
        {
            TestServer server = new TestServer();
            ItemRevision bracket = server.AddItem("100001");
            ItemRevision plate = server.AddItem("100002");
            FileVersion drawing = server.AddFile("bracket.idw");
            ChangeOrder co = server.ChangeOrders.AddChangeOrder("ECO-1", "Stronger bracket", "tester");
            co.ItemIterationIds = new List<long> { bracket.IterationID };
            co.FileVersionIds = new List<long> { drawing.VersionId };

            // The test works with viewers[0], the Any viewer, which shows items and files
            // together.
            List<ICOAssociatedRecordViewer> viewers = COAssociatedRecordViwerFactory.Instance.GetProviders(true);
            Assert.Equal(new[] { "Any", "Item", "File" }, viewers.Select(v => v.ToString()));

            List<ICOAssociatedRecord> records = new List<ICOAssociatedRecord>();
            // Loading fills records with one record per listed item iteration and file version,
            // items first; this list is what the remove step later treats as loaded.
            List<ICOAssociatedRecord> shown = viewers[0].GetAssociatedRecords(co, records, true);
            Assert.Equal(new[] { "100001", "bracket.idw" }, shown.Select(r => r.Name));
            // The item viewer shows only the items of the same list.
            Assert.Single(viewers[1].GetAssociatedRecords(co, records, false));

            // Per record type, deleted collects removed records that were saved before, and
            // original holds the master ids the change order had on loading, which is how a saved
            // record is told from one added in this session.
            var deleted = new Dictionary<CORecordsTabControl.RecordType, List<ICOAssociatedRecord>>
            {
                { CORecordsTabControl.RecordType.Item, new List<ICOAssociatedRecord>() },
                { CORecordsTabControl.RecordType.File, new List<ICOAssociatedRecord>() }
            };
            var original = new Dictionary<CORecordsTabControl.RecordType, List<long>>
            {
                { CORecordsTabControl.RecordType.Item, new List<long> { bracket.MasterID } },
                { CORecordsTabControl.RecordType.File, new List<long> { drawing.MasterId } }
            };

            // An item already listed is not added twice; a new one is.
            List<ICOAssociatedRecord> added = viewers[0].AddSelectedObjects(co,
                new ArrayList { new ItemRevisionExplorerObject(bracket), new ItemRevisionExplorerObject(plate) }, deleted, records);
            // Bracket is already on the change order, so only plate comes back, and the master ids
            // grow from bracket alone to bracket and plate.
            Assert.Equal(new[] { "100002" }, added.Select(r => r.Name));
            Assert.Equal(new List<long> { bracket.MasterID, plate.MasterID }, co.AssociatedItemMasterIds);

            // Removing a saved record marks it deleted; removing one added in this session does not.
            viewers[0].RemoveSelectedObjects(co, new List<IExplorerObject> { records[0], added[0] }, original, deleted, records);
            // Only bracket, whose master id is in original, goes to deleted, and its iteration
            // leaves ItemIterationIds empty; plate is just dropped, and the file lists keep the
            // drawing since no file was removed.
            Assert.Equal(new[] { "100001" }, deleted[CORecordsTabControl.RecordType.Item].Select(r => r.Name));
            Assert.Empty(co.ItemIterationIds);
            Assert.Equal(new List<long> { drawing.VersionId }, co.FileVersionIds);
            Assert.Equal(new List<long> { drawing.MasterId }, co.AssociatedFileMasterIds);
        }

        [Fact]
        public void Utils_ReadTheSelectedRecordsAndTheLatestVersionOfEachFile()
        {
            TestServer server = new TestServer();
            FileVersion first = server.AddFile("part.ipt");
            FileVersion second = server.AddVersion(first);
            ItemRevision item = server.AddItem("200001");
            COAssociatedRecordFile fileRecord = new COAssociatedRecordFile(first, 5);
            COAssociatedRecordItem itemRecord = new COAssociatedRecordItem(item, 5);

            ExplorerCommandContext context = new ExplorerCommandContext(false);
            // The selection holds two file records, versions of one file, and one item record.
            context.CurrentSelectionSet = new ExplorerSelectionSet(new object[] { fileRecord, itemRecord, new COAssociatedRecordFile(second, 5) });
            Assert.Equal(2, COAssociatedRecordUtils.GetMultiSelectedFileVersions(context).Count);
            Assert.Equal(new[] { item }, COAssociatedRecordUtils.GetMultiSelectedItemRevisions(context));
            // More than one record selected: no single item.
            Assert.Null(COAssociatedRecordUtils.GetSingleSelectedItemRevision(context));

            // First and second are versions of the same file, so only the newer one, second, is
            // kept.
            List<FileVersion> latest = COAssociatedRecordUtils.GetLatestFileVersionsWithoutDuplicate(COAssociatedRecordUtils.GetMultiSelectedFileVersions(context));
            Assert.Equal(new[] { second.VersionId }, latest.Select(f => f.VersionId));

            // A right click on one row stands for the whole selection.
            context.CurrentSelectionSet.OverrideSelection = itemRecord;
            // With the override on the item record, the single item is found and no file versions
            // are read, though the set still holds file records.
            Assert.Same(item, COAssociatedRecordUtils.GetSingleSelectedItemRevision(context));
            Assert.Empty(COAssociatedRecordUtils.GetMultiSelectedFileVersions(context));

            // Only after the store records a check-out of second by the connection's own user does
            // the helper give true.
            Assert.False(COAssociatedRecordUtils.FilesInSelectionSetAreCheckedOutToMe(new List<FileVersion> { second }));
            server.Store.CheckOut(second.VersionId, server.Connection.UserID, "c:\\part.ipt", "pc", string.Empty);
            Assert.True(COAssociatedRecordUtils.FilesInSelectionSetAreCheckedOutToMe(new List<FileVersion> { second }));
        }
    }
}
