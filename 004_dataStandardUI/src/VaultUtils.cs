/*
 * Wraps Vault client and web-service calls for downloading, checking out, checking in and adding
 * files, finding files and folders, updating properties and reading categories. Every path-based
 * check goes through FindLatestFileByPath, which turns a backslash path into a forward-slash Vault
 * path and maps a missing file to null. GetVaultFileState falls back on a name search through
 * FindFile to tell a moved file from a missing one. Both acquire methods start from
 * GetAcquireFilesSettings, which gathers related files at their latest versions. Category queries
 * are memoised through the shared Cache instance, and BuildCacheKey supplies this object's part of
 * the key.
 */
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Forms;
using Autodesk.DataManagement.Client.Framework.Forms.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using dataStandard.Interfaces.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.Connectivity.WebServices.Folder;

namespace dataStandard.UI
{
    /// <summary>
    /// This class contains several methods for interacting with the Vault Server using the Autodesk Client API.
    /// </summary>
    public class VaultUtils : IVaultUtils, ICacheKey
    {
        /// <summary>
        /// Supplies the connection, the web-service manager and the acquire and check-in
        /// operations; every server call here goes through it.
        /// </summary>
        private readonly IVaultServices _vaultService;
        /// <summary>
        /// Serves only to delete local copies after a check-in or add when deleteLocal is set.
        /// </summary>
        private readonly IFile _fileImpl;

        public VaultUtils(IVaultServices vaultService, IFile fileImpl)
        {
            _vaultService = vaultService;
            _fileImpl = fileImpl;
        }

        /// <summary>
        /// Downloads the file into path using the download settings: local files are overwritten
        /// and related documentation is included, but parents and recursion are not. The acquire
        /// result is returned without being inspected.
        /// </summary>
        public AcquireFilesResults DownloadRelatedDrawings(File file, string path)
        {
            FileIteration fileIteration = new FileIteration(_vaultService.Connection, file);
            AcquireFilesSettings.AcquisitionOption acquisitionOption = AcquireFilesSettings.AcquisitionOption.Download;
            AcquireFilesSettings acquireSettings = GetAcquireFilesSettingsForDownload();
            acquireSettings.AddFileToAcquire(fileIteration, acquisitionOption);
            // Setting the default to Download as well makes the files gathered through the
            // relationship settings acquire the same way as the file added explicitly.
            acquireSettings.DefaultAcquisitionOption = acquisitionOption;
            // Files are written under the given path rather than the usual working folder.
            acquireSettings.LocalPath = new FolderPathAbsolute(path);
            return _vaultService.AcquireFiles(acquireSettings);
        }

        /// <summary>
        /// Uses only the base settings, so no download-specific overwrite or relationship options
        /// apply to the checkout.
        /// </summary>
        public AcquireFilesResults CheckOutFile(FileIteration fileIteration)
        {
            AcquireFilesSettings.AcquisitionOption acquisitionOption = AcquireFilesSettings.AcquisitionOption.Checkout;
            AcquireFilesSettings acquireSettings = GetAcquireFilesSettings();
            acquireSettings.AddFileToAcquire(fileIteration, acquisitionOption);
            acquireSettings.DefaultAcquisitionOption = acquisitionOption;
            return _vaultService.AcquireFiles(acquireSettings);
        }

        public FileIteration GetFileIteration(File file)
        {
            return new FileIteration(_vaultService.Connection, file);
        }

        public File FindLatestFileByPath(string vaultPath)
        {
            // Runs before the plain backslash replacement; "\.\" current-folder segments collapse to "\".
            var filePath = vaultPath;
            // The loop is needed because one Replace pass skips overlapping matches: "a\.\.\b"
            // becomes "a\.\b" after the first pass and "a\b" after the second. Each pass shortens
            // the string, so the loop ends.
            while (filePath.Contains(@"\.\"))
            {
                filePath = filePath.Replace(@"\.\", @"\");
            }
            // For example, "$\Designs\.\A.ipt" becomes "$/Designs/A.ipt".
            filePath = filePath.Replace(@"\", @"/");
            // A single path is sent, so only the first element of the answer matters.
            var files = _vaultService.VaultWebServiceManager.DocumentService.FindLatestFilesByPaths(new[] { filePath });
            // The server answers a path that names no file with a file of Id -1.
            if (!files.Any() || files.First().Id == -1)
            {
                // An empty answer also yields null, and every caller here treats null as "not in
                // Vault".
                return null;
            }
            return files.First();
        }

        /// <summary>
        /// The local file is deleted only after the service check-in returns. If the check-in
        /// throws, the local copy stays.
        /// </summary>
        public FileIteration CheckInFile(FileIteration fileIteration, string strComment, FilePathAbsolute filePathAbsolute, bool deleteLocal = false)
        {
            var file = _vaultService.CheckInFile(fileIteration, strComment, false, null, null, false, "", FileClassification.None, false, filePathAbsolute);
            if (deleteLocal)
            {
                _fileImpl.DeleteFile(filePathAbsolute.FullPath);
            }
            return file;
        }

        public FileIteration AddFile(Folder parentFolder, string comment, FilePathAbsolute filePathAbsolute, bool deleteLocal = false)
        {
            var fileM = _vaultService.Connection.FileManager;
            // The web-service folder is wrapped in a client Folder entity because
            // FileManager.AddFile takes that type. The local file is deleted only after the add
            // returns.
            var file = fileM.AddFile(new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(_vaultService.Connection, parentFolder), comment, null, null, FileClassification.None, false, filePathAbsolute);
            if (deleteLocal)
            {
                _fileImpl.DeleteFile(filePathAbsolute.FullPath);
            }
            return file;
        }

        /// <summary>
        /// Looks up the folder named by the whole path; no last segment is stripped.
        /// </summary>
        public Folder GetParentFolder(string path)
        {
            // A "\." current-folder segment is removed here, also at the end, before the
            // backslashes are replaced; a dot-prefixed name keeps its dot.
            var filePath = System.Text.RegularExpressions.Regex.Replace(path, @"\\\.(?=\\|$)", @"");
            filePath = filePath.Replace(@"\", @"/");

            return (Folder)new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(_vaultService.Connection,
                _vaultService.VaultWebServiceManager.DocumentService.GetFolderByPath(filePath));
        }

        public Folder GetFolderById(long id)
        {
            return _vaultService.VaultWebServiceManager.DocumentService.GetFolderById(id);
        }

        public void UpdateFileProperties(FileIteration fileIteration, Dictionary<PropDef, object> propertiesIdValue)
        {
            // The iteration is cast to the web-service File that ExplorerUtil expects. The
            // dictionary maps each property definition to its new value.
            _vaultService.ExplorerUtil.UpdateFileProperties((File)fileIteration, propertiesIdValue);
        }

        public PropCompFail[] TryGetPropertyComplianceFailuresByEntityIds(string entityClassId,
            long[] entityIds, bool filterPending)
        {
            // Nothing is caught here, so any service exception reaches the caller despite the
            // "Try" in the name.
            return _vaultService.VaultWebServiceManager.PropertyService.GetPropertyComplianceFailuresByEntityIds
                 (entityClassId,
                 entityIds,
                 filterPending);

        }

        /// <summary>
        /// Returns false when the path names no file. It returns true only when the file is checked
        /// out and not to the current user.
        /// </summary>
        public bool IsFileCheckedOutToOtherUser(string vaultPath)
        {
            var vaultFile = FindLatestFileByPath(vaultPath);
            if (vaultFile == null) { return false; }
            var fileIteration = new FileIteration(_vaultService.Connection, vaultFile);
            return fileIteration.IsCheckedOut && !fileIteration.IsCheckedOutToCurrentUser;
        }

        public bool IsFileCheckedOutToCurrentUser(string vaultPath)
        {
            var vaultFile = FindLatestFileByPath(vaultPath);
            if (vaultFile == null) { return false; }
            var fileIteration = new FileIteration(_vaultService.Connection, vaultFile);
            return fileIteration.IsCheckedOut && fileIteration.IsCheckedOutToCurrentUser;
        }

        public VaultFileStateEnum GetVaultFileState(string vaultPath, out FileIteration fileIteration)
        {
            // The exact path is tried first.
            var vaultFile = FindLatestFileByPath(vaultPath);
            if (vaultFile == null || vaultFile.Id == -1)
            {
                // If the exact path fails, the same file name is searched for anywhere in the
                // vault. For example, if "$/A/x.ipt" is missing but "$/B/x.ipt" exists, the result
                // is MOVED. With several same-named files, the first search hit is used.
                vaultFile = FindFile(Path.GetFileName(vaultPath));
                if (vaultFile != null && vaultFile.Id != -1)
                {
                    fileIteration = new FileIteration(_vaultService.Connection, vaultFile);
                    return VaultFileStateEnum.MOVED;
                }
            }
            else
            {
                fileIteration = new FileIteration(_vaultService.Connection, vaultFile);
                // A file found at its path is checked for checkout, so the result is
                // CHECKED_OUT_OTHER_USER, CHECKED_OUT_SELF or FOUND.
                if (fileIteration.IsCheckedOut)
                {
                    if (!fileIteration.IsCheckedOutToCurrentUser)
                    {
                        return VaultFileStateEnum.CHECKED_OUT_OTHER_USER;
                    }
                    else
                    {
                        return VaultFileStateEnum.CHECKED_OUT_SELF;
                    }
                }
                return VaultFileStateEnum.FOUND;
            }
            // The out parameter must be set on every path; this one is reached only when both
            // lookups fail.
            fileIteration = null;
            return VaultFileStateEnum.NOT_FOUND;
        }

        public Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder GetFolder(Folder folder)
        {
            return folder == null ? null : new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(_vaultService.Connection, folder);
        }

        public File FindFile(string fileName)
        {
            var propDefs = _vaultService.VaultWebServiceManager.PropertyService.GetPropertyDefinitionsByEntityClassId("FILE");
            // Single throws unless exactly one FILE property definition has the system name
            // ClientFileName.
            var propDef = propDefs.Single(n => n.SysName == "ClientFileName");
            var searchCrit = new SrchCond()
            {
                PropDefId = propDef.Id,
                PropTyp = PropertySearchType.SingleProperty,
                SrchOper = (int) PropertySearchOperator.Equals,
                SrchRule = SearchRuleType.Must,
                SrchTxt = fileName
            };

            // The bookmark is passed by ref so each call continues where the last page ended.
            string bookMark = string.Empty;
            SrchStatus status = null;
            var result = new List<File>();
            // A null status forces at least one request. Paging stops once the collected count
            // reaches TotalHits or the server returns a null page. For example, 250 hits in pages
            // of 100 take three calls.
            while (status == null || result.Count < status.TotalHits)
            {
                var files = _vaultService.VaultWebServiceManager.DocumentService.FindFilesBySearchConditions(new[] { searchCrit }, null, null, false, true, ref bookMark, out status);
                if (files == null)
                {
                    break;
                }
                result.AddRange(files);
            }
            // Returns null when nothing matched.
            return result.FirstOrDefault();
        }

        public bool IsLatestVersionOfFile(string vaultPath, int localChecksum)
        {
            var vaultFile = FindLatestFileByPath(vaultPath);
            // A file not in Vault, or one checked out to the current user, counts as current, so
            // no update is signalled. Otherwise only the Vault checksum is compared.
            if (vaultFile == null) { return true; }
            var fileIteration = new FileIteration(_vaultService.Connection, vaultFile);
            if (fileIteration.IsCheckedOutToCurrentUser) { return true; }
            return vaultFile.Cksum == localChecksum;
        }

        private AcquireFilesSettings GetAcquireFilesSettings()
        {
            AcquireFilesSettings acquireSettings = new AcquireFilesSettings(_vaultService.Connection, true);
            // Related files are gathered at their latest versions.
            acquireSettings.OptionsRelationshipGathering.FileRelationshipSettings.VersionGatheringOption = Autodesk.DataManagement.Client.Framework.Vault.Currency.VersionGatheringOption.Latest;
            return acquireSettings;
        }

        private AcquireFilesSettings GetAcquireFilesSettingsForDownload()
        {
            AcquireFilesSettings acquireSettings = GetAcquireFilesSettings();
            // Local copies are overwritten without asking. Related documentation such as drawings
            // is added, but parents and deeper children are not.
            acquireSettings.OptionsResolution.OverwriteOption = AcquireFilesSettings.AcquireFileResolutionOptions.OverwriteOptions.ForceOverwriteAll;
            acquireSettings.OptionsRelationshipGathering.FileRelationshipSettings.IncludeRelatedDocumentation = true;
            acquireSettings.OptionsRelationshipGathering.FileRelationshipSettings.IncludeParents = false;
            acquireSettings.OptionsRelationshipGathering.FileRelationshipSettings.RecurseChildren = false;
            acquireSettings.OptionsRelationshipGathering.FileRelationshipSettings.RecurseParents = false;
            return acquireSettings;
        }

        public IEnumerable<PropDef> GetAllFilePropertyDefinitions()
        {
            return _vaultService.VaultWebServiceManager.PropertyService.GetPropertyDefinitionsByEntityClassId("FILE");
        }

        public IEnumerable<Cat> GetAllFileCategories(bool checkCache = true)
        {
            if (checkCache)
            {
                ICache cache = Cache.GetInstance;
                // The lambda passes false, so on a cache miss the call reaches the server query
                // instead of going back into the cache.
                return cache.InvokeCached<IEnumerable<Cat>>(() => this.GetAllFileCategories(false));
            }
            return _vaultService.VaultWebServiceManager.CategoryService.GetCategoriesByEntityClassId("FILE", true);
        }

        public string GetCategoryNameByFileName(string filename)
        {
            var category = _vaultService.GetCategoryByFileName(filename);
            if (category != null)
            {
                return category.Name;
            }

            // An empty string stands for "no category".
            return "";
        }

        public IEnumerable<CatCfg> GetCatCfgs(bool checkCache = true)
        {
            if (checkCache)
            {
                ICache cache = Cache.GetInstance;
                // Same pattern as GetAllFileCategories: the uncached call with false does the
                // server query.
                return cache.InvokeCached<IEnumerable<CatCfg>>(() => this.GetCatCfgs(false));
            }
            // Only category configurations with the UserDefinedProperty behavior are returned.
            return _vaultService.VaultWebServiceManager.CategoryService.GetCategoryConfigurationsByBehaviorNames("FILE", true, new string[] { "UserDefinedProperty" });
        }

        public void ShowOkMessagDialog(string message, string title)
        {
            Library.ShowMessage(message, title, ButtonConfiguration.OK);
        }

        /// <summary>
        /// The type, server and vault make the key, so another vault's results are not reused.
        /// </summary>
        public void BuildCacheKey(CacheKeyBuilder builder)
        {
            // The null-conditionals let a key be built even without a connection; the missing
            // parts are passed as null.
            builder.By(GetType()).By(_vaultService.Connection?.Server).By(_vaultService.Connection?.Vault);
        }
    }
}
