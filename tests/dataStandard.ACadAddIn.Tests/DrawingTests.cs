using Autodesk.AutoCAD.DatabaseServices;
using dataStandard.ACadAddIn.VaultHelpers;
using Xunit;

namespace dataStandard.ACadAddIn.Tests
{
    public class DrawingTests
    {
        [Fact]
        public void OpeningCopiesTitleBlockAndLegacyDictionaryIntoTheProperties()
        {
            // The summary title starts as "Old", and the block holds the attributes Title =
            // "Ground floor" and Sheet = "3".
            var database = Host.Drawing("Old", "Title", "Ground floor", "Sheet", "3");
            using (var transaction = database.TransactionManager.StartTransaction())
            {
                // A legacy dictionary stored in the named objects under "DataStandard", each entry
                // a text value with type code 1.
                var legacy = new DBDictionary();
                legacy.SetAt("Project", new Xrecord { Data = new ResultBuffer(new TypedValue(1, "P-9")) });
                legacy.SetAt("Sheet", new Xrecord { Data = new ResultBuffer(new TypedValue(1, "7")) });
                legacy.SetAt("Undefined", new Xrecord { Data = new ResultBuffer(new TypedValue(1, "u")) });
                ((DBDictionary)transaction.GetObject(database.NamedObjectsDictionaryId, OpenMode.ForWrite)).SetAt("DataStandard", legacy);
                transaction.Commit();
            }

            // Opening under a file name is what triggers the copy. The next test shows that a new
            // unnamed drawing does not.
            var document = Host.Open("Opened.dwg", database);

            Assert.Equal("Ground floor", document.Database.SummaryInfo.Title);
            // Sheet comes out as the block's "3", not the legacy "7", while Project exists only in
            // the legacy dictionary and comes from there. Undefined is not copied.
            Assert.Equal("3", Host.Custom(document, "Sheet"));
            Assert.Equal("P-9", Host.Custom(document, "Project"));
            Assert.Null(Host.Custom(document, "Undefined"));
            // Every opened document is expected to get its check-in listener under the
            // per-document key.
            Assert.IsType<VaultCheckInCallerListener>(document.UserData[CSPerDocConsts.CheckInCalledVarName]);
        }

        [Fact]
        public void NewDrawingKeepsItsTitleBlockOutOfTheProperties()
        {
            // The drawing is added without a file name, so its title block is expected not to
            // overwrite the empty summary title.
            var document = Autodesk.AutoCAD.ApplicationServices.Application.DocumentManager.Add(Host.Drawing("", "Title", "Ground floor"));

            Assert.Equal("", document.Database.SummaryInfo.Title);
        }

        [Fact]
        public void CheckInListenerNotesCheckInBeforeTheFirstSave()
        {
            var named = Host.Open("Named.dwg", new Database());
            var unnamed = Host.New();

            // The same command is sent to a document that has a file name and to one that was
            // never saved, and only the unsaved one is expected to be flagged.
            named.SendStringToExecute("_VLTCHECKIN\n", true, false, true);
            unnamed.SendStringToExecute("_VLTCHECKIN\n", true, false, true);

            Assert.False(((VaultCheckInCallerListener)named.UserData["checkInCall"]).CheckInCalledBeforeSave);
            Assert.True(((VaultCheckInCallerListener)unnamed.UserData["checkInCall"]).CheckInCalledBeforeSave);
        }
    }
}
