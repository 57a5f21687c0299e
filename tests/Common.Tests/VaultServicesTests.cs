using System;
using System.Linq;
using System.Text;
using System.Web.Services.Protocols;
using Autodesk.Connectivity.WebServices;
using Common.Vault;
using PdmServer.Store;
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
            server.Connection.WebServiceManager.FilestoreService.MaximumPartSize = 5;

            var found = vault.TryFindFolderByPath("$/Templates", out var ex);
            var file = vault.TryGetLatestFilesByFolderId(found.Id, false, out _).Single();

            Assert.Null(ex);
            Assert.Equal(bytes, vault.TryDownloadFile(file.Id, true, file.FileSize, out _));
            Assert.Equal(-1, vault.FindFolderByPath("$/Missing").Id);
        }

        [Fact]
        public void CustomEntityAddedReadsBackWithPropertiesAndCategory()
        {
            var server = new TestServer();
            var definition = server.Store.AddCustomEntityDefinition("Task", "Task", "Tasks");
            var description = server.Store.AddPropertyDefinition("Description", "Description", DataType.String, "", "CUSTENT");
            var category = server.Store.AddCategory("Task", "CUSTENT");
            server.Store.AddBehavior(category.Id, "UserDefinedProperty", description.Id, "Description");
            var vault = server.Services;

            var entity = vault.TryAddCustomEntity(definition.Id, "T-1", out _);
            vault.TryUpdateCustomEntityCategories(new[] { entity.Id }, new[] { category.Id }, out _);
            var failures = vault.TryGetPropertyComplianceFailuresByEntityIds("CUSTENT", new[] { entity.Id }, false, out _);
            var values = new CustomEntityPropertyValues(entity);
            values.PropertyValues[description.Id] = "first task";
            vault.TryUpdateCustomEntityProperties(new[] { values }, out _);

            Assert.Equal(description.Id, failures.Single().PropDefId);
            Assert.Equal("Task", vault.TryGetCustomEntityById(entity.Id, out _).Cat.CatName);
            Assert.Equal("first task", vault.GetAllCustomEntityProperties(entity.Id).Single().Val);
            Assert.Empty(vault.GetPropertyComplianceFailuresByEntityIds("CUSTENT", new[] { entity.Id }, false));
            Assert.Null(vault.TryAddCustomEntity(definition.Id, "T-1", out var taken));
            Assert.NotNull(taken);
        }

        [Fact]
        public void NumberIsGeneratedFromTheSchemeFields()
        {
            var server = new TestServer();
            var scheme = server.Store.AddNumberingScheme("Drawings", "FILE",
                new FixedTxtField { FieldTyp = FieldType.FIXEDTXT, FixedTxtVal = "DW" },
                new DelimField { FieldTyp = FieldType.DELIM, DelimVal = '-' },
                new FreeTxtField { FieldTyp = FieldType.FREETXT, MinLen = 2, MaxLen = 4 },
                new AutogenField { FieldTyp = FieldType.AUTOGEN, Len = 4, From = 1 });

            Assert.Equal("DW-AB0001", server.Services.TryGenerateFileNumber(scheme.SchmID, new[] { "AB" }, out _));
            Assert.Equal("DW-AB0002", server.Services.GenerateFileNumber(scheme.SchmID, new[] { "AB" }));
            Assert.Null(server.Services.TryGenerateFileNumber(scheme.SchmID, new[] { "A" }, out var tooShort));
            Assert.IsType<SoapException>(tooShort);
            Assert.Equal(scheme.SchmID, server.Services.GetNumberingSchemesByType(NumSchmType.Activated).Single().SchmID);
        }

        [Fact]
        public void TryCallsSortExceptionsByType()
        {
            Func<int> fails = () => throw new InvalidOperationException();
            Action throwsSoap = () => throw new SoapException();

            Assert.Equal(0, fails.TryReturnException2(out SoapException soap, out Exception other));
            Assert.Null(soap);
            Assert.IsType<InvalidOperationException>(other);
            throwsSoap.TryException(out SoapException caught);
            Assert.NotNull(caught);
            Assert.Throws<InvalidOperationException>(() => fails.TryReturnException(out SoapException _));
        }
    }
}
