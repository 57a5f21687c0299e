using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Common.Vault;
using Xunit;

// The tests share process-wide singletons (service locator, localization, caches), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Common.Tests
{
    /// <summary>
    /// A signed-in connection on a server store of its own, and the facade on its web services
    /// (the facade's constructor from the application shows a WPF message box on failure, so it is not run here).
    /// </summary>
    internal class TestServer
    {
        public TestServer()
        {
            Connection = new Connection("server-" + Guid.NewGuid(), "Vault", 7, "tester");
            Services = new VaultServices(Connection.WebServiceManager);
        }

        public Connection Connection { get; }

        public VaultServices Services { get; }
    }
}
