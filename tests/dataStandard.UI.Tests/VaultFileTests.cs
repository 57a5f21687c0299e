/*
 * Exercises VaultUtils against a fresh in-process server store per test: adding, checking out and
 * checking in, finding files by path, reporting file state for one user or two, downloading
 * related drawings, and updating properties and categories. AddPart is the shared setup. It adds
 * the folder when absent, writes a local file in the working folder and adds that file to the
 * store. Paths given to VaultUtils use a "$\" root with backslashes, while the store's own folder
 * lookups use "$/". The two-user case relies on TestVault.OtherUser connecting to the same server,
 * so both connections see one store.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using dataStandard.Interfaces.Interfaces;
using PdmServer.Store;
using Xunit;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;

namespace dataStandard.UI.Tests
{
    public class VaultFileTests
    {
        /// <summary>
        /// Defaults add part.ipt containing "part v1" to $/Designs.
        /// </summary>
        private static FileIteration AddPart(TestVault vault, string folder = "Designs", string name = "part.ipt", string contents = "part v1")
        {
            var root = vault.Store.Root;
            // Adds the folder only when the lookup finds none, so repeated calls with the same
            // folder do not add it twice.
            if (vault.Store.FindFolder("$/" + folder) == null)
                vault.Connection.WebServiceManager.DocumentService.AddFolder(folder, root.Id, false);
            var local = vault.WriteLocalFile(name, contents);
            // The first test expects the local copy to be gone after this call, which is why later
            // steps write the file again before using it.
            return vault.Utils.AddFile(vault.Utils.GetParentFolder(@"$\" + folder), "added", new FilePathAbsolute(local), true);
        }

        [Fact]
        public void AddsChecksOutAndChecksInAFileAndTellsItsState()
        {
            using (var vault = new TestVault())
            {
                var added = AddPart(vault);
                Assert.False(System.IO.File.Exists(Path.Combine(vault.WorkingFolder, "part.ipt")));
                // Returns the state and hands back the matching iteration through the out
                // parameter.
                Assert.Equal(VaultFileStateEnum.FOUND, vault.Utils.GetVaultFileState(@"$\Designs\part.ipt", out var found));
                Assert.Equal(added.EntityIterationId, found.EntityIterationId);

                // The single result's NewFileIteration is the checked-out iteration that check-in
                // needs.
                var checkedOut = vault.Utils.CheckOutFile(found).FileResults.Single().NewFileIteration;
                Assert.Equal(VaultFileStateEnum.CHECKED_OUT_SELF, vault.Utils.GetVaultFileState(@"$\Designs\part.ipt", out _));

                // Writes the local copy again because the add removed it. Checking in this content
                // is expected to give version 2 and to leave the local file in place.
                var local = vault.WriteLocalFile("part.ipt", "part v2");
                var checkedIn = vault.Utils.CheckInFile(checkedOut, "changed", new FilePathAbsolute(local));
                Assert.Equal(2, ((File)checkedIn).VerNum);
                Assert.True(System.IO.File.Exists(local));
                Assert.Equal(VaultFileStateEnum.FOUND, vault.Utils.GetVaultFileState(@"$\Designs\part.ipt", out _));
            }
        }

        [Fact]
        public void FindsAFileMovedToAnotherFolderByItsNameAndNoFileWhereThereIsNone()
        {
            using (var vault = new TestVault())
            {
                // The part exists only in Archive, so the lookup in Designs matches it by name
                // elsewhere and reports MOVED with that file.
                AddPart(vault, "Archive");

                Assert.Equal(VaultFileStateEnum.MOVED, vault.Utils.GetVaultFileState(@"$\Designs\part.ipt", out var moved));
                Assert.Equal("part.ipt", moved.EntityName);
                Assert.Equal(VaultFileStateEnum.NOT_FOUND, vault.Utils.GetVaultFileState(@"$\Designs\other.ipt", out var none));
                Assert.Null(none);
                Assert.Null(vault.Utils.FindLatestFileByPath(@"$\Designs\other.ipt"));
                // For a path with no file, IsLatestVersionOfFile is expected to return true for
                // any version number, and the other-user check to return false.
                Assert.True(vault.Utils.IsLatestVersionOfFile(@"$\Designs\other.ipt", 42));
                Assert.False(vault.Utils.IsFileCheckedOutToOtherUser(@"$\Designs\other.ipt"));
            }
        }

        [Fact]
        public void TellsAFileCheckedOutToAnotherUser()
        {
            using (var vault = new TestVault())
            using (var other = vault.OtherUser())
            {
                var added = AddPart(vault);
                // The checkout goes through the second connection, so each user sees the opposite
                // state of the other.
                other.Utils.CheckOutFile(other.Utils.GetFileIteration((File)added));

                Assert.True(vault.Utils.IsFileCheckedOutToOtherUser(@"$\Designs\part.ipt"));
                Assert.False(vault.Utils.IsFileCheckedOutToCurrentUser(@"$\Designs\part.ipt"));
                Assert.Equal(VaultFileStateEnum.CHECKED_OUT_OTHER_USER, vault.Utils.GetVaultFileState(@"$\Designs\part.ipt", out _));
                Assert.Equal(VaultFileStateEnum.CHECKED_OUT_SELF, other.Utils.GetVaultFileState(@"$\Designs\part.ipt", out _));
            }
        }

        [Fact]
        public void DownloadsAFileWithTheDrawingsThatUseIt()
        {
            using (var vault = new TestVault())
            {
                var part = AddPart(vault);
                var folder = vault.Connection.WebServiceManager.DocumentService.GetFolderByPath("$/Designs");
                // The drawing is added with a dependency association whose child is the part,
                // which is what makes it a related drawing of the part.
                using (var drawing = new MemoryStream(new byte[] { 1, 2, 3 }))
                    vault.Connection.FileManager.AddFile(new Folder(vault.Connection, folder), "part.idw", "added", DateTime.Now,
                        new[] { new FileAssocParam { CldFileId = part.EntityIterationId, Typ = AssociationType.Dependency } }, null, FileClassification.None, false, drawing);
                var target = Path.Combine(vault.WorkingFolder, "download");
                Directory.CreateDirectory(target);

                var results = vault.Utils.DownloadRelatedDrawings(vault.Utils.FindLatestFileByPath(@"$\Designs\part.ipt"), target);

                // Results include the part itself as well as the drawing; sorting by name keeps
                // the check independent of result order.
                Assert.Equal(new[] { "part.idw", "part.ipt" }, results.FileResults.Select(r => r.File.EntityName).OrderBy(n => n));
                Assert.Equal("part v1", System.IO.File.ReadAllText(Path.Combine(target, "part.ipt")));
                Assert.True(System.IO.File.Exists(Path.Combine(target, "part.idw")));
            }
        }

        [Fact]
        public void UpdatesThePropertiesOfAFileAndNamesItsCategory()
        {
            using (var vault = new TestVault())
            {
                var part = AddPart(vault);
                var title = vault.Store.AddPropertyDefinition("Title", "Title", DataType.String, null, "FILE");
                var category = vault.Store.AddCategory("Part", "FILE");
                // Assigns the category directly through the document service extensions before the
                // property update.
                vault.Connection.WebServiceManager.DocumentServiceExtensions.UpdateFileCategories(new[] { part.EntityMasterId }, new[] { category.Id }, "");

                vault.Utils.UpdateFileProperties(part, new Dictionary<PropDef, object> { { title, "Bracket" } });

                var latest = vault.Utils.FindLatestFileByPath(@"$\Designs\part.ipt");
                // Reads the value straight from the store for the latest iteration found by path.
                Assert.Equal("Bracket", vault.Store.PropertiesOf(latest.Id).Single(p => p.PropDefId == title.Id).Val);
                Assert.Equal("Part", vault.Utils.GetCategoryNameByFileName("part.ipt"));
                // A file name with no match is expected to give an empty string rather than null.
                Assert.Equal("", vault.Utils.GetCategoryNameByFileName("other.ipt"));
            }
        }
    }
}
