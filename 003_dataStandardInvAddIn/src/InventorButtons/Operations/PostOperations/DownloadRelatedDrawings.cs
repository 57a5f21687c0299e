/*
 * Downloads the drawings related to the original document from Vault into a new temporary folder,
 * keeps the paths of the .idw and .dwg files, and deletes any downloaded part, assembly or
 * presentation files. HasNextOperation always returns true, and GetNextOperation passes the
 * drawing paths on to CopyRelatedDrawings. That list is assigned only by a successful Operation,
 * so GetNextOperation has to run after it.
 */
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using dataStandard.InvAddIn.InventorButtons.Operations.PreOperations;
using dataStandard.InvAddIn.InventorHelpers;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System;

namespace dataStandard.InvAddIn.InventorButtons.Operations.PostOperations
{
    public class DownloadRelatedDrawings : OperationBase
    {
        /// <summary>
        /// Set only in Operation; each run reads them from the document given to the constructor.
        /// </summary>
        private readonly MyViewEnvironment _environment;
        private readonly DuplicatedDoc _dDoc;
        private readonly string _fullFileName;
        /// <summary>
        /// Lazily filtered view over the downloaded paths; stays null if Operation fails before the
        /// download.
        /// </summary>
        private IEnumerable<string> _downloadedDrawings;

        public DownloadRelatedDrawings(MyViewEnvironment environment, DuplicatedDoc dDoc)
        {
            _environment = environment;
            _dDoc = dDoc;
            _fullFileName = _dDoc.Original;
        }

        public override void Rollback()
        {
            
        }

        public override bool HasNextOperation()
        {
            return true;
        }

        public override OperationBase GetNextOperation()
        {
            return new CopyRelatedDrawings(_environment, _dDoc, _downloadedDrawings);
        }

        public override bool Operation()
        {
            var vaultUtils = VaultUtils;
            // Without a Vault connection nothing is downloaded and the operation reports failure.
            if (VaultUtils == null)
            {
                Log.Error("DownloadRelatedDrawings: Not connected to Vault, can´t download related drawings");
                return false;
            }

            try
            {
                var application = _environment.Application;
                var vaultPath = application.GenerateVaultPathFromFilename(_fullFileName);
                var file = vaultUtils.FindLatestFileByPath(vaultPath);
                // The random file name gives each run its own target folder under the temp path,
                // so the downloads cannot mix with earlier runs.
                AcquireFilesResults results = vaultUtils.DownloadRelatedDrawings(file, Path.GetTempPath() + Path.GetRandomFileName());

                var downloadedFiles = results.FileResults.Select(f => f.LocalPath.FullPath).ToList();

                // Deferred query over the already materialized list; extensions match
                // case-insensitively, so "A.IDW" counts as a drawing.
                _downloadedDrawings = downloadedFiles.Where(d => new[] { ".idw", ".dwg" }.Contains(Path.GetExtension(d), StringComparer.OrdinalIgnoreCase));

                foreach (string path in downloadedFiles.Where(s => new[] { ".iam", ".ipt", ".ipn" }.Contains(Path.GetExtension(s), StringComparer.OrdinalIgnoreCase)))
                {
                    // File.Delete throws on read-only files, so attributes are cleared first.
                    File.SetAttributes(path, FileAttributes.Normal);
                    File.Delete(path);
                }

                return true;
            }
            catch (Exception e)
            {
                // Any failure in lookup, download or cleanup is logged and turns into a false
                // result.
                Log.Error("download failed : " + e?.ToString());
            }

            return false;
        }
    }
}
