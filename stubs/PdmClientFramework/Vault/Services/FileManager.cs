// Stand-in for the PDM client framework's file manager: add, acquire (download or check out) and check in over the server's store.
using System;
using System.IO;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Folder = Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder;

namespace Autodesk.DataManagement.Client.Framework.Vault.Services
{
    public class FileManager
    {
        private readonly Connection _connection;

        public FileManager(Connection connection)
        {
            _connection = connection;
        }

        public FileIteration AddFile(Folder parent, string fileName, string comment, DateTime lastWrite, FileAssocParam[] associations,
                                     BOM bom, FileClassification classification, bool hidden, Stream contents)
        {
            var file = _connection.WebServiceManager.Store.AddFile(parent.Id, fileName, comment, lastWrite, associations, classification, hidden, ReadAll(contents));
            return new FileIteration(_connection, file);
        }

        /// <summary>
        /// Checks out or downloads each file; the bytes are written under LocalPath when it is given.
        /// </summary>
        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings)
        {
            var store = _connection.WebServiceManager.Store;
            var results = new AcquireFilesResults();
            foreach (var entity in settings.EntitiesToAcquire)
            {
                var file = entity.File;
                var localPath = settings.LocalPath == null ? null : Path.Combine(settings.LocalPath.FullPath, file.Name);
                if (settings.DefaultAcquisitionOption == AcquireFilesSettings.AcquisitionOption.Checkout)
                    file = store.CheckOut(file.Id, _connection.UserID, localPath, Environment.MachineName, settings.CheckoutComment);
                if (localPath != null)
                    System.IO.File.WriteAllBytes(localPath, store.FileContents[file.Id]);
                results.FileResults.Add(new FileAcquisitionResult { File = entity, NewFileIteration = new FileIteration(_connection, file), LocalPath = localPath });
            }
            return results;
        }

        /// <summary>
        /// A null stream keeps the contents of the last version.
        /// </summary>
        public FileIteration CheckinFile(FileIteration file, string comment, bool keepCheckedOut, DateTime lastWrite, FileAssocParam[] associations,
                                         BOM bom, bool copyBom, string newFileName, FileClassification classification, bool hidden, Stream contents)
        {
            var checkedIn = _connection.WebServiceManager.Store.CheckIn(file.EntityMasterId, _connection.UserID, comment, keepCheckedOut, lastWrite,
                associations, newFileName, classification, hidden, contents == null ? null : ReadAll(contents));
            return new FileIteration(_connection, checkedIn);
        }

        private static byte[] ReadAll(Stream stream)
        {
            using (var memory = new MemoryStream())
            {
                stream?.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
