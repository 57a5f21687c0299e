/*
 * Exercises VaultFileAdder and VaultUtils against a new PDM store with a Designs folder. An export
 * is added on its first upload, checked in as version 2 on the next, and then given a property
 * value. The state read by GetVaultFileState decides how TryAddFile proceeds, so it is read again
 * before the second adder is made. The last checks compare a local file's CRC32 with the latest
 * version in the vault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using dataStandard.Interfaces.Interfaces;
using dataStandard.InvAddIn.InventorHelpers.VaultDataTransfer;
using dataStandard.InvAddIn.VaultHelpers;
using dataStandard.UI;
using dataStandard.UI.NumberingScheme;
using PdmServer.Store;
using Xunit;
using File = System.IO.File;

namespace dataStandard.InvAddIn.Tests
{
    public class ExportTests
    {
        [Fact]
        public void AnExportIsAddedAndALaterOneCheckedInOverItWithItsProperties()
        {
            using (var documents = new TestDocuments())
            {
                // The GUID in the server name gives this test a store of its own.
                var connection = new Connection("server-" + Guid.NewGuid(), "Vault", 7, "tester");
                var store = connection.WebServiceManager.Store;
                // ClientFileName is defined for files, as TestDocuments.SignIn also does.
                store.AddPropertyDefinition("ClientFileName", "File Name", DataType.String, null, "FILE");
                var description = store.AddPropertyDefinition("Description", "Description", DataType.String, null, "FILE");
                connection.WebServiceManager.DocumentService.AddFolder("Designs", store.Root.Id, false);
                var utils = new VaultUtils(new VaultServices(new VaultSecurityInfo { Connection = connection }), new FileImpl());
                var export = Path.Combine(documents.Root, "BR-1.stp");
                Directory.CreateDirectory(documents.Root);

                File.WriteAllText(export, "first export");
                // Only the state is used, and the out value is discarded.
                var state = utils.GetVaultFileState("$/Designs/BR-1.stp", out _);
                Assert.Equal(VaultFileStateEnum.NOT_FOUND, state);
                // With NOT_FOUND the adder adds the file as new, and the result must not be null.
                Assert.NotNull(new VaultFileAdder(utils, "$/Designs/", export, state).TryAddFile());

                File.WriteAllText(export, "second export");
                state = utils.GetVaultFileState("$/Designs/BR-1.stp", out _);
                Assert.Equal(VaultFileStateEnum.FOUND, state);
                // With FOUND the adder checks in over the existing file, so the result is version
                // 2.
                var adder = new VaultFileAdder(utils, "$/Designs/", export, state);
                var checkedIn = adder.TryAddFile();
                Assert.Equal(2, ((Autodesk.Connectivity.WebServices.File)checkedIn).VerNum);
                // The Description value is written onto the version just checked in.
                adder.TryUpdateFileProperties(checkedIn, new Dictionary<PropDef, object> { { description, "Bracket" } });

                var latest = utils.FindLatestFileByPath("$/Designs/BR-1.stp");
                // The latest version found by path must carry the written Description.
                Assert.Equal("Bracket", store.PropertiesOf(latest.Id).Single(p => p.PropDefId == description.Id).Val);
                // After the check-in the local export no longer exists.
                Assert.False(File.Exists(export));
                // Writing the checked-in text back gives a CRC32 that matches the latest version,
                // while changed text does not match.
                File.WriteAllText(export, "second export");
                Assert.True(utils.IsLatestVersionOfFile("$/Designs/BR-1.stp", Checksum.CalcCRC32(export)));
                File.WriteAllText(export, "changed here");
                Assert.False(utils.IsLatestVersionOfFile("$/Designs/BR-1.stp", Checksum.CalcCRC32(export)));
            }
        }
    }
}
