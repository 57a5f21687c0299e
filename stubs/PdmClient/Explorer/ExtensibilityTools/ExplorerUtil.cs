// Stand-in for the PDM desktop client's helper object of an application.
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;

namespace Autodesk.Connectivity.Explorer.ExtensibilityTools
{
    public class ExplorerUtil : IExplorerUtil
    {
        private readonly IApplication _application;
        private readonly Connection _connection;

        public ExplorerUtil(IApplication application)
        {
            _application = application;
        }

        public ExplorerUtil(Connection connection)
        {
            _connection = connection;
        }

        /// <summary>
        /// Sets the values on the file's latest version, checking it out and in again with a new version, and its links to other files, when it is not checked out.
        /// </summary>
        public void UpdateFileProperties(File file, Dictionary<PropDef, object> properties)
        {
            var connection = _connection ?? _application.Connection;
            var store = connection.WebServiceManager.Store;
            var latest = store.GetLatestFile(file.MasterId);
            var checkedOutHere = !latest.CheckedOut;
            if (checkedOutHere)
                latest = store.CheckOut(latest.Id, connection.UserID, null, System.Environment.MachineName, null);
            store.SetProperties(latest.Id, properties.Select(p => new PropInstParam { PropDefId = p.Key.Id, Val = p.Value }));
            var associations = store.FileAssocs.Where(a => a.ParFile.Id == latest.Id)
                                    .Select(a => new FileAssocParam { CldFileId = a.CldFile.Id, ExpectedVaultPath = a.ExpectedVaultPath, RefId = a.RefId, Source = a.Source, Typ = a.Typ })
                                    .ToArray();
            if (checkedOutHere)
                store.CheckIn(latest.MasterId, connection.UserID, "Properties updated", false, latest.ModDate, associations, null, latest.FileClass, latest.Hidden, null);
        }
    }
}
