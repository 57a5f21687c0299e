/*
 * Puts a local file into a Vault folder using a file state that the caller already worked out. A
 * missing file is added as new. A found file, or one the user already has checked out, gets a
 * check-in of a new version. All Vault work goes through the injected IVaultUtils. Failures in the
 * check-in path and in property updates are logged, not thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using dataStandard.Interfaces.Interfaces;

namespace dataStandard.InvAddIn.VaultHelpers
{
    internal class VaultFileAdder : IVaultFileAdder
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private readonly string _fullFileName;
        private readonly IVaultUtils _vaultUtils;
        private readonly string _vaultFolderPath;
        private readonly string _vaultFilePath;
        private readonly VaultFileStateEnum _vaultFileState;

        public VaultFileAdder(IVaultUtils vaultUtils, string vaultFolderPath, string fullFileName, VaultFileStateEnum vaultFileState)
        {
            _vaultUtils = vaultUtils;
            _fullFileName = fullFileName;
            _vaultFileState = vaultFileState;
            _vaultFolderPath = vaultFolderPath;
            // The folder path is joined to the file name with no separator added, so it must
            // already end with one. For example, "$/Designs/" plus "part.ipt" from
            // "C:\work\part.ipt" gives "$/Designs/part.ipt".
            _vaultFilePath = _vaultFolderPath + System.IO.Path.GetFileName(_fullFileName);
        }

        public FileIteration TryAddFile()
        {
            Autodesk.Connectivity.WebServices.Folder vaultParentFolderEntity = _vaultUtils.GetParentFolder(_vaultFolderPath);

            // This branch is outside the try, so an exception from AddFile reaches the caller
            // instead of being logged.
            if (_vaultFileState == VaultFileStateEnum.NOT_FOUND)
            {
                //File wasn't existed in the Vault so just add it
                return _vaultUtils.AddFile(vaultParentFolderEntity, Properties.Resources.AddFileComment, new FilePathAbsolute(_fullFileName), true);
            }

            if (_vaultFileState == VaultFileStateEnum.FOUND || _vaultFileState == VaultFileStateEnum.CHECKED_OUT_SELF)
            {
                try
                {
                    //File has been existed in the Vault, so check it out, make required changes and check it in again
                    Autodesk.Connectivity.WebServices.File latestVaultFile = _vaultUtils.FindLatestFileByPath(_vaultFilePath);
                    FileIteration fileIteration = _vaultUtils.GetFileIteration(latestVaultFile);
                    Autodesk.DataManagement.Client.Framework.Vault.Results.AcquireFilesResults acquireFilesResults = null;
                    // Checks out only when the file is not already checked out, either by the
                    // given state or by the iteration's own flag. Otherwise acquireFilesResults
                    // stays null.
                    if (_vaultFileState != VaultFileStateEnum.CHECKED_OUT_SELF && !fileIteration.IsCheckedOut)
                    {
                        acquireFilesResults = _vaultUtils.CheckOutFile(fileIteration);
                    }
                    if (acquireFilesResults != null)
                    {
                        // A new check-out produces a new iteration. Only one file was acquired, so
                        // the first result holds it, and the check-in must use it.
                        fileIteration = acquireFilesResults.FileResults.First().NewFileIteration;
                    }
                    // The last argument is true only when this call did the check-out itself.
                    return _vaultUtils.CheckInFile(fileIteration, Properties.Resources.CheckInFileComment, new FilePathAbsolute(_fullFileName),
                                                                                acquireFilesResults != null);
                }
                catch (Exception exception)
                {
                    log.Error(exception);
                }
            }
            // Reached for any other state, or after a logged exception.
            return null;
        }

        /// <summary>
        /// Errors are only logged, so the caller cannot tell whether the properties were written.
        /// </summary>
        public void TryUpdateFileProperties(FileIteration fileIteration, Dictionary<PropDef, object> propertiesIdValues)
        {
            try
            {
                _vaultUtils.UpdateFileProperties(fileIteration, propertiesIdValues);
            }
            catch (Exception exception)
            {
                log.Error(exception);
            }
        }
    }
}
