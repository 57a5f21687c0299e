using System;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Connectivity.Application.VaultBase;
using Connectivity.Services.ChangeOrder;
using Connectivity.Services.Document;
using Connectivity.Services.Item;
using PdmServer.Store;
using Xunit;
using WS = Autodesk.Connectivity.WebServices;

// The part reads the one signed-in connection, so tests that sign in run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Connectivity.Explorer.ChangeOrderFW.Tests
{
    /// <summary>
    /// A server store of its own with the signed-in connection the part reads, and helpers that
    /// put files, items and change orders on it.
    /// </summary>
    internal class TestServer
    {
        public TestServer()
        {
            Connection = new Connection("server-" + Guid.NewGuid(), "Vault", 7, "tester");
            ConnectionManager.Instance.Connection = Connection;
            ChangeOrders = ChangeOrderStore.For(Store);
        }

        public Connection Connection { get; }

        public PdmStore Store => Connection.WebServiceManager.Store;

        public ChangeOrderStore ChangeOrders { get; }

        public FileVersion AddFile(string name)
        {
            WS.File file = Store.AddFile(Store.Root.Id, name, string.Empty, DateTime.Now, null, WS.FileClassification.None, false, new byte[] { 1 });
            return new FileVersion(Store, file);
        }

        /// <summary>A new version of the file, checked out and in again by the tester.</summary>
        public FileVersion AddVersion(FileVersion fileVersion)
        {
            Store.CheckOut(fileVersion.VersionId, Connection.UserID, "c:\\" + fileVersion.Name, "pc", string.Empty);
            WS.File file = Store.CheckIn(fileVersion.MasterId, Connection.UserID, string.Empty, false, DateTime.Now, null, null, WS.FileClassification.None, false, new byte[] { 2 });
            return new FileVersion(Store, file);
        }

        public ItemRevision AddItem(string number)
        {
            WS.Item item = new WS.Item { Id = Store.NewId(), ItemNum = number, Title = number, LfCycStateName = "Work in Progress" };
            item.MasterId = item.Id;
            Store.Items.Add(item);
            return new ItemRevision(Store, item);
        }
    }
}
