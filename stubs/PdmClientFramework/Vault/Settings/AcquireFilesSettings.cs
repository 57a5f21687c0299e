// Stand-in for the PDM client framework's settings of a file download or check-out.
using System.Collections.Generic;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;

namespace Autodesk.DataManagement.Client.Framework.Vault.Settings
{
    public class AcquireFilesSettings
    {
        public enum AcquisitionOption
        {
            Download,
            Checkout
        }

        public AcquireFilesSettings(Connection connection, bool forceCheckout)
        {
            Connection = connection;
        }

        public Connection Connection { get; }

        public List<FileIteration> EntitiesToAcquire { get; } = new List<FileIteration>();

        public string CheckoutComment { get; set; }

        public FolderPathAbsolute LocalPath { get; set; }

        public AcquisitionOption DefaultAcquisitionOption { get; set; }

        public void AddEntityToAcquire(FileIteration entity)
        {
            EntitiesToAcquire.Add(entity);
        }
    }
}
