using System;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using dataStandard.Interfaces.Interfaces;
using dataStandard.UI;
using dataStandard.UI.NumberingScheme;
using PdmServer.Store;
using Xunit;

// The tests share process-wide singletons (service locator, localization, caches), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dataStandard.UI.Tests
{
    /// <summary>
    /// A signed-in connection on a server store of its own, with the client file name property that file searches use,
    /// the services and utilities of part 004 on it, and a local working folder.
    /// </summary>
    internal class TestVault : IDisposable
    {
        public TestVault(long userId = 7)
            : this(new Connection("server-" + Guid.NewGuid(), "Vault", userId, "tester"))
        {
            Store.AddPropertyDefinition("ClientFileName", "File Name", DataType.String, null, "FILE");
        }

        private TestVault(Connection connection)
        {
            Connection = connection;
            Services = new VaultServices(new VaultSecurityInfo { Connection = connection, Vault = connection.Vault, UserID = connection.UserID });
            Utils = new VaultUtils(Services, new FileImpl());
            WorkingFolder = Path.Combine(Path.GetTempPath(), "ds-" + Guid.NewGuid());
            Directory.CreateDirectory(WorkingFolder);
        }

        /// <summary>
        /// Another user signed in to the same server.
        /// </summary>
        public TestVault OtherUser()
        {
            return new TestVault(new Connection(Connection.Server, "Vault", Connection.UserID + 1, "other"));
        }

        public Connection Connection { get; }

        public PdmStore Store => Connection.WebServiceManager.Store;

        public IVaultServices Services { get; }

        public VaultUtils Utils { get; }

        public string WorkingFolder { get; }

        public string WriteLocalFile(string name, string contents)
        {
            var path = Path.Combine(WorkingFolder, name);
            System.IO.File.WriteAllText(path, contents);
            return path;
        }

        public void Dispose()
        {
            Directory.Delete(WorkingFolder, true);
        }
    }
}
