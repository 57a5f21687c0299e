/*
 * Runs the VaultServices facade on a test server: adding and finding folders, downloading a file
 * in parts, and how its Try helpers sort exceptions by type.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Common.Vault;
using Xunit;

namespace Common.Tests
{
    public class VaultServicesTests
    {
        [Fact]
        public void FolderAddedIsFoundByPathAndFileAddedDownloadsInParts()
        {
            var server = new TestServer();
            var vault = server.Services;
            var folder = vault.AddFolder("Templates", vault.TryGetRootFolder().Id, false);
            var bytes = Encoding.ASCII.GetBytes("template contents");
            server.Connection.FileManager.AddFile(new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(server.Connection, folder),
                "a.ipt", "first", DateTime.Now, null, null, FileClassification.None, false, new System.IO.MemoryStream(bytes));
            // A five-byte part size splits the 17 bytes of "template contents" into parts of 5, 5,
            // 5 and 2, and the download must join them back to the same bytes.
            server.Connection.WebServiceManager.FilestoreService.MaximumPartSize = 5;

            var found = vault.TryFindFolderByPath("$/Templates", out var ex);
            var file = vault.TryGetLatestFilesByFolderId(found.Id, false, out _).Single();

            Assert.Null(ex);
            Assert.Equal(bytes, vault.TryDownloadFile(file.Id, true, file.FileSize, out _));
            // A path that is not found gives a folder with Id -1, not an exception.
            Assert.Equal(-1, vault.FindFolderByPath("$/Missing").Id);
        }

        [Fact]
        public void TryCallsSortExceptionsByType()
        {
            Func<int> fails = () => throw new InvalidOperationException();
            Action throwsSoap = () => throw new SoapException();

            // TryReturnException2 catches both kinds: the SoapException slot stays null, the other
            // holds the InvalidOperationException, and the result is the default 0.
            Assert.Equal(0, fails.TryReturnException2(out SoapException soap, out Exception other));
            Assert.Null(soap);
            Assert.IsType<InvalidOperationException>(other);
            throwsSoap.TryException(out SoapException caught);
            Assert.NotNull(caught);
            // TryReturnException catches only SoapException, so any other exception reaches the
            // caller.
            Assert.Throws<InvalidOperationException>(() => fails.TryReturnException(out SoapException _));
        }
    }
}
