// Stand-in for the PDM client framework's file manager: add, acquire (download or check out) and check in over the server's store.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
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
            // The bom argument is dropped in this stub, unlike the framework, which sends the bill
            // of materials to the server with the new file.
            var file = _connection.WebServiceManager.Store.AddFile(parent.Id, fileName, comment, lastWrite, associations, classification, hidden, ReadAll(contents));
            return new FileIteration(_connection, file);
        }

        /// <summary>
        /// Adds the local file under its own name.
        /// </summary>
        public FileIteration AddFile(Folder parent, string comment, FileAssocParam[] associations, BOM bom, FileClassification classification,
                                     bool hidden, FilePathAbsolute filePath)
        {
            using (var contents = System.IO.File.OpenRead(filePath.FullPath))
                return AddFile(parent, Path.GetFileName(filePath.FullPath), comment, System.IO.File.GetLastWriteTime(filePath.FullPath), associations, bom,
                               classification, hidden, contents);
        }

        /// <summary>
        /// Checks out or downloads each file; the bytes are written under LocalPath when it is given.
        /// </summary>
        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings)
        {
            var store = _connection.WebServiceManager.Store;
            var results = new AcquireFilesResults();
            // Only related documentation is gathered here: IncludeParents, RecurseChildren,
            // RecurseParents and OverwriteOption are ignored, unlike the framework, which gathers
            // and resolves by them.
            foreach (var entity in settings.EntitiesToAcquire.Concat(RelatedDocumentation(settings)).ToList())
            {
                var file = entity.File;
                var localPath = settings.LocalPath == null ? null : Path.Combine(settings.LocalPath.FullPath, file.Name);
                if ((settings.EntityAcquisitionOptions.TryGetValue(entity, out var option) ? option : settings.DefaultAcquisitionOption)
                    == AcquireFilesSettings.AcquisitionOption.Checkout)
                    file = store.CheckOut(file.Id, _connection.UserID, localPath, Environment.MachineName, settings.CheckoutComment);
                if (localPath != null)
                    System.IO.File.WriteAllBytes(localPath, store.FileContents[file.Id]);
                results.FileResults.Add(new FileAcquisitionResult { File = entity, NewFileIteration = new FileIteration(_connection, file), LocalPath = localPath == null ? null : new FilePathAbsolute(localPath) });
            }
            return results;
        }

        /// <summary>
        /// The latest versions of the files that use the acquired ones, when the settings ask for related documentation.
        /// </summary>
        private IEnumerable<FileIteration> RelatedDocumentation(AcquireFilesSettings settings)
        {
            if (!settings.OptionsRelationshipGathering.FileRelationshipSettings.IncludeRelatedDocumentation)
                return Enumerable.Empty<FileIteration>();
            var store = _connection.WebServiceManager.Store;
            var masterIds = settings.EntitiesToAcquire.Select(e => e.File.MasterId).ToList();
            return store.FileAssocs.Where(a => masterIds.Contains(a.CldFile.MasterId)).Select(a => a.ParFile.MasterId).Distinct()
                        .Where(id => !masterIds.Contains(id)).Select(id => new FileIteration(_connection, store.GetLatestFile(id))).ToList();
        }

        /// <summary>
        /// Checks in the local file.
        /// </summary>
        public FileIteration CheckinFile(FileIteration file, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom,
                                         string newFileName, FileClassification classification, bool hidden, FilePathAbsolute filePath)
        {
            using (var contents = System.IO.File.OpenRead(filePath.FullPath))
                return CheckinFile(file, comment, keepCheckedOut, System.IO.File.GetLastWriteTime(filePath.FullPath), associations, bom, copyBom,
                                   newFileName, classification, hidden, contents);
        }

        /// <summary>
        /// A null stream keeps the contents of the last version.
        /// </summary>
        public FileIteration CheckinFile(FileIteration file, string comment, bool keepCheckedOut, DateTime lastWrite, FileAssocParam[] associations,
                                         BOM bom, bool copyBom, string newFileName, FileClassification classification, bool hidden, Stream contents)
        {
            // bom and copyBom are not passed on in this stub, unlike the framework, which sends
            // the bill of materials with the check-in.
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
