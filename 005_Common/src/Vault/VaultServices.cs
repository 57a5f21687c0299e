using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web.Services.Protocols;
using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using log4net;
using ByteArray = Autodesk.Connectivity.WebServices.ByteArray;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.Connectivity.WebServices.Folder;
using Application = Autodesk.Connectivity.Explorer.Extensibility.IApplication;

namespace Common.Vault
{
    [ExcludeFromCodeCoverage]
    public class VaultServices : IVaultServices
    {
        //FIELDS
        private readonly WebServiceManager _webServiceMgr;
        private readonly Connection _vaultConnection;
        private Application _application;
        internal static readonly ILog Log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public VaultServices(WebServiceManager webServiceMgr)
        {
            if (webServiceMgr == null)
                throw new ArgumentNullException("webServiceMgr");

            _webServiceMgr = webServiceMgr;
        }

        public VaultServices(UserIdTicketCredentials credentials)
            : this(new WebServiceManager(credentials))
        {
            if (credentials == null)
                throw new ArgumentNullException("credentials");
        }

        public VaultServices(string strServerName, string strVaultName, long nUserId, string strTicket)
            : this(new UserIdTicketCredentials(new ServerIdentities { DataServer = strServerName }, strVaultName, nUserId, strTicket))
        {
        }

        public VaultServices(Application application)
        {
            _application = application;
            try
            {
                _vaultConnection = application.Connection;
            }
            catch (Exception ex)
            {
                Log.ErrorFormat("VaultServices(): Failed to access {0}.{1}: {2}", 
                    typeof(Application).Name, 
                    "Connection",
                    ex);
            }
            try
            {
                _webServiceMgr = _vaultConnection.WebServiceManager;
            }
            catch (Exception ex)
            {
                // Display message, otherwise later exception is strange (null reference)
                var messageBoxService = ServiceLocator.Instance.Get<IMessageBoxService>();
                messageBoxService.ShowMessageBox(
                    "Failed to get vault connection. Try to login with Automatic login mode enabled.",
                    "DataStandard",
                    MessageBoxButton.OK,
                    MessageBoxImage.Error);
                Log.ErrorFormat("VaultServices(): Failed to access {0}.{1}: {2}",
                    typeof(Connection).Name,
                    typeof(WebServiceManager).Name,
                    ex);
            }
        } 

        public WebServiceManager WebServiceManager { get { return _webServiceMgr; } }

        public Application Application { get { return _application; } }

        public ILoginCredentials LoginCredentials { get { return new LoginCredentials(_vaultConnection); } }

        public Connection VaultConnection { get { return _vaultConnection; } }

        public IExplorerUtil ExplorerUtil { get { return ExplorerLoader.GetExplorerUtil(_application); } }

        public static IVaultServices Instance { get; set; }

        public IEnumerable<File> FindLatestFilesByPaths(IEnumerable<string> paths)
        {
            if (paths == null)
                throw new ArgumentNullException("paths");
            
            var documentService = GetDocumentService();

            var pathArray = paths.ToArray();

            return documentService.FindLatestFilesByPaths(pathArray);
        }
        
        public IEnumerable<Autodesk.Connectivity.WebServices.File> TryFindLatestFilesByPaths(IEnumerable<string> paths, out Exception ex)
        {
            var f = Util.ConvertFunc<IEnumerable<string>, IEnumerable<Autodesk.Connectivity.WebServices.File>>(FindLatestFilesByPaths, paths);

            return f.TryReturnException(out ex);
        }
        
        public IEnumerable<Folder> FindFoldersByPaths(IEnumerable<string> paths)
        {
            var documentService = GetDocumentService();

            var folderPaths = paths.ToArray();

            return documentService.FindFoldersByPaths(folderPaths);
        }

        public IEnumerable<Folder> TryFindFoldersByPaths(IEnumerable<string> paths, out Exception ex)
        {
            var f = Util.ConvertFunc<IEnumerable<string>, IEnumerable<Folder>>(FindFoldersByPaths, paths);

            return f.TryReturnException(out ex);
        }

        public Folder FindFolderByPath(string strPath)
        {
            var folderPaths = new[] { strPath };

            var folders = FindFoldersByPaths(folderPaths);

            return folders.First(); // Will always return at least 1, folder.ID == -1 if no matches.
        }

        public Folder TryFindFolderByPath(string strPath, out Exception ex)
        {
            var f = Util.ConvertFunc<string, Folder>(FindFolderByPath, strPath);

            return f.TryReturnException(out ex);
        }

        public Folder FindDeepestExistingFolderByPath(string strFolderPath)
        {
            while (!string.IsNullOrEmpty(strFolderPath))
            {
                var folder = FindFolderByPath(strFolderPath);

                if (folder.Id != -1L)
                    return folder; // We found the deepest existing folder

                strFolderPath = PathUtil.RemoveToLastSlash(strFolderPath);
            }

            return null;
        }

        public string GenerateFileNumber(long numschmId, string[] inputStrings)
        {
            var input = (inputStrings != null && inputStrings.Length > 0) ? inputStrings : new[] { "" };
            var documentService = GetDocumentService();

            return documentService.GenerateFileNumber(numschmId, input);
        }

        public string TryGenerateFileNumber(long numschmId, IEnumerable<string> inputStrings, out Exception ex)
        {
            var f = Util.ConvertFunc<long, string[], string>(GenerateFileNumber, numschmId, inputStrings.ToArray());

            return f.TryReturnException(out ex);
        }

        public Folder GetFolderById(long folderId)
        {
            var documentService = GetDocumentService();

            return documentService.GetFolderById(folderId);
        }

        public Folder TryGetFolderById(long folderId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, Folder>(GetFolderById, folderId);

            return f.TryReturnException(out ex);
        }

        public File GetFileById(long nFileId)
        {
            var documentService = GetDocumentService();

            return documentService.GetFileById(nFileId);
        }

        public File TryGetFileById(long nFileId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, File>(GetFileById, nFileId);

            return f.TryReturnException(out ex);
        }

        public File GetLatestFileByMasterId(long nMasterId)
        {
            var documentService = GetDocumentService();

            return documentService.GetLatestFileByMasterId(nMasterId);
        }

        public File TryGetLatestFileByMasterId(long nMasterId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, File>(GetLatestFileByMasterId, nMasterId);

            return f.TryReturnException(out ex);
        }

        public IEnumerable<File> GetLatestFilesByFolderId(long folderId, bool includeHidden)
        {
            var documentService = GetDocumentService();
            var files = documentService.GetLatestFilesByFolderId(folderId, includeHidden);

            return files;
        }

        public IEnumerable<File> TryGetLatestFilesByFolderId(long folderId, bool includeHidden, out Exception ex)
        {
            Func<IEnumerable<File>> f = () => GetLatestFilesByFolderId(folderId, includeHidden);
            return f.TryReturnException(out ex);
        }

        public File UndoCheckoutFile(long fileMasterId, out ByteArray fileContents)
        {
            var documentService = GetDocumentService();

            return documentService.UndoCheckoutFile(fileMasterId, out fileContents);
        }

        public File TryUndoCheckoutFile(long fileMasterId, out ByteArray fileContents, out Exception ex)
        {
            try
            {
                ex = null;
                return UndoCheckoutFile(fileMasterId, out fileContents);
            }
            catch (Exception exc)
            {
                ex = exc;
                fileContents = new ByteArray();
                return new File();
            }
        }

        public IEnumerable<CustEnt> GetCustomEntitiesByIds(IEnumerable<long> custEntIds)
        {
            var customEntityService = GetCustomEntityService();
            return customEntityService.GetCustomEntitiesByIds(custEntIds.ToArray());
        }

        public IEnumerable<CustEnt> TryGetCustomEntitiesByIds(IEnumerable<long> custEntIds, out Exception ex)
        {
            var f = Util.ConvertFunc<IEnumerable<long>, IEnumerable<CustEnt>>(GetCustomEntitiesByIds, custEntIds);

            return f.TryReturnException(out ex);
        }

        public CustEnt GetCustomEntityById(long custEntId)
        {
            var customEntity = GetCustomEntitiesByIds(new[] { custEntId });
            return customEntity.FirstOrDefault();
        }

        public CustEnt TryGetCustomEntityById(long custEntId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, CustEnt>(GetCustomEntityById, custEntId);

            return f.TryReturnException(out ex);
        }

        public Cat GetCategoryById(long catId)
        {
            var categoryService = GetCategoryService();
            return categoryService.GetCategoryById(catId);
        }

        public Cat TryGetCategoryById(long catId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, Cat>(GetCategoryById, catId);

            return f.TryReturnException(out ex);
        }

        public IEnumerable<NumSchm> GetNumberingSchemesByType(NumSchmType numSchmType)
        {
            var vaultType = "FILE";
            var numberingService = GetNumberingService();

            return numberingService.GetNumberingSchemes(vaultType, numSchmType);
        }

        public IEnumerable<NumSchm> TryGetNumberingSchemesByType(NumSchmType numSchmType, out Exception ex)
        {
            var f = Util.ConvertFunc<NumSchmType, IEnumerable<NumSchm>>(GetNumberingSchemesByType, numSchmType);

            return f.TryReturnException(out ex);
        }

        public IEnumerable<Folder> GetFoldersByFileMasterId(long nMasterId)
        {
            var documentService = GetDocumentService();
            var folders = documentService.GetFoldersByFileMasterId(nMasterId);

            return folders;
        }

        public IEnumerable<Folder> TryGetFoldersByFileMasterId(long nMasterId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, IEnumerable<Folder>>(GetFoldersByFileMasterId, nMasterId);

            return f.TryReturnException(out ex);
        }

        public Folder AddFolder(string strName, long nParentId, bool bIsLibrary)
        {
            var documentService = GetDocumentService();

            return documentService.AddFolder(strName, nParentId, bIsLibrary);
        }

        public Folder TryAddFolder(string strName, long nParentId, bool bIsLibrary, out Exception ex)
        {
            var f = Util.ConvertFunc<string, long, bool, Folder>(AddFolder, strName, nParentId, bIsLibrary);

            return f.TryReturnException(out ex);
        }

        public File AddFile(long nFolderId, string fileName, string strComment, DateTime dtLastWrite,
                            FileAssocParam[] associations,
                            BOM bom, FileClassification fileClass, bool bHidden, ByteArray fileContents)
        {
            var documentService = GetDocumentService();
            var folder = documentService.GetFolderById(nFolderId);
            Stream s = new MemoryStream(fileContents.Bytes);

            return (File)VaultConnection.FileManager.AddFile(new Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities.Folder(VaultConnection, folder), fileName, strComment, dtLastWrite, associations, bom, fileClass, bHidden, s);
        }

        public File TryAddFile(long nFolderId, string fileName, string strComment, DateTime dtLastWrite,
                        FileAssocParam[] associations,
                        BOM bom, FileClassification fileClass, bool bHidden, ByteArray fileContents, out Exception ex)
        {
            var f = new Func<File>(() => AddFile(nFolderId, fileName, strComment, dtLastWrite, associations, bom, fileClass, bHidden, fileContents));

            return f.TryReturnException(out ex);
        }

        public CustEnt AddCustomEntity(long custEntDefId, string name)
        {
            var customEntityService = GetCustomEntityService();

            return customEntityService.AddCustomEntity(custEntDefId, name);
        }

        public CustEnt TryAddCustomEntity(long custEntDefId, string name, out Exception ex)
        {
            var f = new Func<CustEnt>(() => AddCustomEntity(custEntDefId, name));

            return f.TryReturnException(out ex);
        }

        public void TryMoveFile(long fileMasterId, long oldFolderId, long newFolderId, out Exception ex)
        {
            var f = new Action(() => MoveFile(fileMasterId, oldFolderId, newFolderId));
            f.TryException(out ex);
        }

        public void MoveFile(long fileMasterId, long oldFolderId, long newFolderId)
        {
            var documentService = GetDocumentService();
            documentService.MoveFile(fileMasterId, oldFolderId, newFolderId);
        }

        public void TryMoveFolder(long folderId, long newFolderId, out Exception ex)
        {
            var f = new Action(() => MoveFolder(folderId, newFolderId));
            f.TryException(out ex);
        }

        public void MoveFolder(long folderId, long newFolderId)
        {
            var documentService = GetDocumentService();
            documentService.MoveFolder(folderId, newFolderId);
        }

        public Folder TryRenameFolder(long folderId, string newName, out Exception ex)
        {
            var f = new Func<Folder>(() => RenameFolder(folderId, newName));

            return f.TryReturnException(out ex);
        }

        public Folder RenameFolder(long folderId, string newName)
        {
            var documentService = GetDocumentService();
            return documentService.UpdateFolderName(folderId, newName);
        }

        public File TryRenameFile(long folderId, long fileMasterId, string newName, out Exception ex)
        {
            var f = new Func<File>(() => RenameFile(folderId, fileMasterId, newName));

            return f.TryReturnException(out ex);
        }

        public File RenameFile(long folderId, long fileMasterId, string newName)
        {
            var documentService = GetDocumentService();

            var cldFiles = documentService.GetLatestFilesByMasterIds(new [] { fileMasterId });

            var cldFile = cldFiles[0];

            var currFileAssociation = GetFileAssociations(cldFile.Id);

            var settings = new AcquireFilesSettings(VaultConnection, true);

            settings.AddEntityToAcquire(new FileIteration(VaultConnection, cldFiles[0]));
            settings.CheckoutComment = "renamed";
            settings.LocalPath = new FolderPathAbsolute(@"c:\");
            settings.DefaultAcquisitionOption = AcquireFilesSettings.AcquisitionOption.Checkout;

            var result = VaultConnection.FileManager.AcquireFiles(settings);

            var acquisitionResult = result.FileResults.FirstOrDefault(a => a.NewFileIteration != null);

            FileIteration newFileCo = null;

            if (acquisitionResult != null)
                newFileCo = acquisitionResult.NewFileIteration;

            var fileAssocParamArray = currFileAssociation.FileAssocs != null
                                    ? currFileAssociation.FileAssocs.Select(a => new FileAssocParam
                                    {
                                        CldFileId = a.CldFile.Id,
                                        ExpectedVaultPath = a.ExpectedVaultPath,
                                        RefId = a.RefId,
                                        Source = a.Source,
                                        Typ = a.Typ
                                    }).ToArray()
                                    : null;

            return (File)VaultConnection.FileManager.CheckinFile(newFileCo, "renamed", false, newFileCo.LastModifiedDate,
                                                       fileAssocParamArray, null, true, newName,
                                                       newFileCo.FileClassification, newFileCo.IsHidden, (Stream)null);
        }

        public FileAssocArray GetFileAssociations(long fileId)
        {
            var documentService = GetDocumentService();

            return documentService.GetFileAssociationsByIds(new[] {fileId}, FileAssociationTypeEnum.None, false,
                                                            FileAssociationTypeEnum.All, false,
                                                            true, true)[0];
        }

        public FileAssocArray TryGetFileAssociations(long fileId, out Exception ex)
        {
            var f = new Func<FileAssocArray>(() => GetFileAssociations(fileId));

            return f.TryReturnException(out ex);
        }

        public File CheckoutFile(long nFileId, CheckoutFileOptions eCheckOutFileOptions, string strMachineName, string strLocalPath, string strComment)
        {
            var documentService = GetDocumentService();
            var settings = new AcquireFilesSettings(VaultConnection, true);
            var file = documentService.GetFileById(nFileId);

            settings.AddEntityToAcquire(new FileIteration(VaultConnection, file));
            settings.LocalPath = new FolderPathAbsolute(strLocalPath);
            settings.DefaultAcquisitionOption = AcquireFilesSettings.AcquisitionOption.Checkout;
            settings.CheckoutComment = strComment;

            var result = VaultConnection.FileManager.AcquireFiles(settings);
            var acquisitionResult = result.FileResults.FirstOrDefault(a => a.NewFileIteration != null);

            FileIteration newFileCo = null;

            if (acquisitionResult != null)
                newFileCo = acquisitionResult.NewFileIteration;

            return (File)newFileCo;
        }

        public File TryCheckoutFile(long nFileId, CheckoutFileOptions eCheckOutFileOptions, string strMachineName, string strLocalPath, string strComment, out Exception ex)
        {
            var f = new Func<File>(() => CheckoutFile(nFileId, eCheckOutFileOptions, strMachineName, strLocalPath, strComment));

            return f.TryReturnException(out ex);
        }

        public PropCompFail[] GetPropertyComplianceFailuresByEntityIds(string entityClassId, long[] entityIds, bool filterPending)
        {
            var propertyService = GetPropertyService();

            return propertyService.GetPropertyComplianceFailuresByEntityIds(entityClassId, entityIds, filterPending);
        }

        public PropCompFail[] TryGetPropertyComplianceFailuresByEntityIds(string entityClassId, long[] entityIds, bool filterPending, out Exception ex)
        {
            var f = new Func<PropCompFail[]>(() => GetPropertyComplianceFailuresByEntityIds(entityClassId, entityIds, filterPending));

            return f.TryReturnException(out ex);
        }

        public long[] ApplyCategoryRules(long[] masterIds)
        {
            var categoryService = GetCategoryService();
            return categoryService.ApplyCategoryRules(masterIds);
        }

        public long[] TryApplyCategoryRules(long[] masterIds, out Exception ex)
        {
            var f = new Func<long[]>(() => ApplyCategoryRules(masterIds));
            return f.TryReturnException(out ex);
        }

        public Cat[] GetCategoriesByEntityClassId(string entityClassId, bool getAssignableOnly)
        {
            var categoryService = GetCategoryService();
            return categoryService.GetCategoriesByEntityClassId(entityClassId, getAssignableOnly);
        }

        public Cat[] TryGetCategoriesByEntityClassId(string entityClassId, bool getAssignableOnly, out Exception ex)
        {
            var f = new Func<Cat[]>(() => GetCategoriesByEntityClassId(entityClassId, getAssignableOnly));
            return f.TryReturnException(out ex);
        }

        public byte[] DownloadFile(long fileId, bool allowSync, long size)
        {
            var documentService = GetDocumentService();

            var ticket = documentService.GetDownloadTicketsByFileIds(new[] { fileId })[0];
            var fileStoreService = GetFileStoreService();
            var fileBytes = new byte[0];

            while (size > fileStoreService.GetMaximumPartSize())
            {
                using (var fs = fileStoreService.DownloadFilePart(ticket.Bytes, fileBytes.Length, fileStoreService.GetMaximumPartSize(), allowSync))
                {
                    fileBytes = Combine(fileBytes, ReadFully(fs, 32768L));
                }

                size -= fileStoreService.GetMaximumPartSize();
            }

            if (size > 0)
            {
                using (var fs = fileStoreService.DownloadFilePart(ticket.Bytes, fileBytes.Length, size, allowSync))
                    fileBytes = Combine(fileBytes, ReadFully(fs, size));
            }

            return fileBytes;
        }

        private byte[] Combine(byte[] first, byte[] second)
        {
            var bytes = new byte[first.Length + second.Length];
            Buffer.BlockCopy(first, 0, bytes, 0, first.Length);
            Buffer.BlockCopy(second, 0, bytes, first.Length, second.Length);
            return bytes;
        }

        public static byte[] ReadFully(Stream input, long length)
        {
            var buffer = new byte[length];

            using (var ms = new MemoryStream())
            {
                int read;

                while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    ms.Write(buffer, 0, read);
                }

                return ms.ToArray();
            }
        }

        public byte[] TryDownloadFile(long fileId, bool allowSync, long size, out Exception ex)
        {
            var f = new Func<byte[]>(() => DownloadFile(fileId, allowSync, size));

            return f.TryReturnException(out ex);
        }

        public File CheckinFile(long nFileMasterId, string strComment, bool bKeepCheckedOut, DateTime dtLastWrite,
                                FileAssocParam[] arrAssociations,
                                BOM bom, bool bCopyBom, string strNewFileName, FileClassification eFileClassification, bool bHidden, ByteArray fileContents)
        {
            var documentService = GetDocumentService();
            var file = documentService.GetLatestFileByMasterId(nFileMasterId);

            using (var fileStream = new MemoryStream(fileContents.Bytes))
            {
                return (File)VaultConnection.FileManager.CheckinFile(new FileIteration(VaultConnection, file), strComment, bKeepCheckedOut, dtLastWrite,
                                                         arrAssociations, bom, bCopyBom, strNewFileName, eFileClassification, bHidden, fileStream);
            }
        }

        public File TryCheckinFile(long nFileMasterId, string strComment, bool bKeepCheckedOut, DateTime dtLastWrite,
                        FileAssocParam[] arrAssociations,
                        BOM bom, bool bCopyBom, string strNewFileName, FileClassification eFileClassification, bool bHidden, ByteArray fileContents, out Exception ex)
        {
            var f =
                new Func<File>(
                    () =>
                    CheckinFile(nFileMasterId, strComment, bKeepCheckedOut, dtLastWrite, arrAssociations, bom, bCopyBom,
                                strNewFileName, eFileClassification, bHidden, fileContents));

            return f.TryReturnException(out ex);
        }

        public void UpdateCustomEntityProperties(IEnumerable<CustomEntityPropertyValues> customPropertyValues)
        {
            var customEntityIds = customPropertyValues.Select(fpv => fpv.Id);
            var propertyValues = customPropertyValues.Select(filePropertyValue => filePropertyValue.ToPropInstParamArray());
            var customEntityService = GetCustomEntityService();

            customEntityService.UpdateCustomEntityProperties(customEntityIds.ToArray(), propertyValues.ToArray());
        }

        public void TryUpdateCustomEntityProperties(IEnumerable<CustomEntityPropertyValues> customPropertyValues, out Exception ex)
        {
            new Action(() => UpdateCustomEntityProperties(customPropertyValues)).TryException(out ex);
        }

        public CatCfg GetCategoryConfigurationById(long id, string[] behClassNames)
        {
            var categoryService = GetCategoryService();
            return categoryService.GetCategoryConfigurationById(id, behClassNames);
        }

        public CatCfg TryGetCategoryConfigurationById(long id, string[] behClassNames, out Exception ex)
        {
            var f = new Func<CatCfg>(() => GetCategoryConfigurationById(id, behClassNames));
            return f.TryReturnException(out ex);
        }

        public IEnumerable<CatCfg> GetCategoryConfigurationsByBehaviorNames(string entityClassId, bool getAssignableOnly, string[] behClassNames)
        {
            var categoryService = GetCategoryService();
            return categoryService.GetCategoryConfigurationsByBehaviorNames(entityClassId, getAssignableOnly, behClassNames);
        }

        public IEnumerable<CatCfg> TryGetCategoryConfigurationsByBehaviorNames(string entityClassId, bool getAssignableOnly, string[] behClassNames, out Exception ex)
        {
            var f = new Func<IEnumerable<CatCfg>>(() => GetCategoryConfigurationsByBehaviorNames(entityClassId, getAssignableOnly, behClassNames));
            return f.TryReturnException(out ex);
        }

        public IEnumerable<CustEnt> UpdateCustomEntityCategories(IEnumerable<long> customEntityIds, IEnumerable<long> categoryIds)
        {
            var customEntityService = GetCustomEntityService();
            return customEntityService.UpdateCustomEntityCategories(customEntityIds.ToArray(), categoryIds.ToArray());
        }

        public IEnumerable<CustEnt> TryUpdateCustomEntityCategories(IEnumerable<long> customEntityIds, IEnumerable<long> categoryIds, out Exception ex)
        {
            var f = new Func<IEnumerable<CustEnt>>(() => UpdateCustomEntityCategories(customEntityIds, categoryIds));
            return f.TryReturnException(out ex);
        }

        public Folder GetRootFolder(out Exception ex)
        {
            var f = new Func<Folder>(TryGetRootFolder);

            return f.TryReturnException(out ex);
        }

        public Folder TryGetRootFolder()
        {
            var folderService = GetDocumentService();

            return folderService.GetFolderRoot();
        }

        public IEnumerable<Folder> TryGetFoldersByParentId(long parentFolderId, bool recurse, out Exception ex)
        {
            var f = new Func<IEnumerable<Folder>>(() => GetFoldersByParentId(parentFolderId, recurse));

            var folders = f.TryReturnException(out ex);

            return folders;
        }

        public IEnumerable<Folder> GetFoldersByParentId(long parentFolderId, bool recurse)
        {
            var folderService = GetDocumentService();
            return folderService.GetFoldersByParentId(parentFolderId, recurse);
        }

        public IEnumerable<PropDef> TryGetAllFilePropertyDefinitions(out Exception ex)
        {
            var f = new Func<IEnumerable<PropDef>>(GetAllFilePropertyDefinitions);

            var propDefs = f.TryReturnException(out ex);

            return propDefs;
        }

        public IEnumerable<PropDef> GetAllFilePropertyDefinitions()
        {
            return GetPropertyService().GetPropertyDefinitionsByEntityClassId("FILE");
        }

        public IEnumerable<PropDef> TryGetAllPropertyDefinitions(string classId, out Exception ex)
        {
            var f = new Func<IEnumerable<PropDef>>(() => GetAllPropertyDefinitions(classId));

            var propDefs = f.TryReturnException(out ex);

            return propDefs;
        }

        public IEnumerable<PropDef> GetAllPropertyDefinitions(string classId)
        {
            return GetPropertyService().GetPropertyDefinitionsByEntityClassId(classId);
        }

        public IEnumerable<PropInst> TryGetAllFileProperties(long fileId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, IEnumerable<PropInst>>(GetAllFileProperties, fileId);

            return f.TryReturnException(out ex);
        }

        public IEnumerable<PropInst> TryGetAllProperties(string classId, long fileId, out Exception ex)
        {
            var f = Util.ConvertFunc<string, long, IEnumerable<PropInst>>(GetAllProperties, classId, fileId);

            return f.TryReturnException(out ex);
        }

        public IEnumerable<PropInst> TryGetAllCustomEntityProperties(long entityId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, IEnumerable<PropInst>>(GetAllCustomEntityProperties, entityId);

            return f.TryReturnException(out ex);
        }

        public IEnumerable<PropDefInfo> GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefIds)
        {
            var propertyService = GetPropertyService();
            return propertyService.GetPropertyDefinitionInfosByEntityClassId(entityClassId, propertyDefIds);
        }

        public IEnumerable<PropDefInfo> TryGetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefIds, out Exception ex)
        {
            var f = new Func<IEnumerable<PropDefInfo>>(() => GetPropertyDefinitionInfosByEntityClassId(entityClassId, propertyDefIds));
            return f.TryReturnException(out ex);
        }

        public IEnumerable<PropInst> GetAllFileProperties(long fileId)
        {
            return GetPropertyService().GetPropertiesByEntityIds("FILE", new[] { fileId });
        }

        public IEnumerable<PropInst> GetAllCustomEntityProperties(long entityId)
        {
            return GetPropertyService().GetPropertiesByEntityIds("CUSTENT", new[] { entityId });
        }

        public IEnumerable<PropInst> TryGetAllFolderProperties(long folderId, out Exception ex)
        {
            var f = Util.ConvertFunc<long, IEnumerable<PropInst>>(GetAllFolderProperties, folderId);

            var myFolderProperties = f.TryReturnException(out ex);

            return myFolderProperties;
        }

        public IEnumerable<PropInst> GetAllFolderProperties(long folderId)
        {
            return GetPropertyService().GetPropertiesByEntityIds("FLDR", new[] { folderId });
        }

        public IEnumerable<PropInst> GetAllProperties(string classID, long fileId)
        {
            return GetPropertyService().GetPropertiesByEntityIds(classID, new[] { fileId });
        }

        public IEnumerable<File> UpdateFilesProperties(IEnumerable<FilePropertyValues> filesPropertyValues)
        {
            var masterIds = filesPropertyValues.Select(fpv => fpv.File.MasterId);
            var propertyValues = filesPropertyValues.Select(filePropertyValuese => filePropertyValuese.ToPropInstParamArray());
            var documentService = GetDocumentService();

            documentService.UpdateFileProperties(masterIds.ToArray(), propertyValues.ToArray());

            return documentService.GetLatestFilesByMasterIds(masterIds.ToArray());
        }       

        public IEnumerable<File> TryUpdateFilesProperties(IEnumerable<FilePropertyValues> filesPropertyValues, out Exception ex)
        {
            var f = new Func<IEnumerable<File>>(() => UpdateFilesProperties(filesPropertyValues));

            var files = f.TryReturnException(out ex);

            return files;
        }

        public File[] UpdateFileCategories(long[] masterIds, long[] categoryIds, string comment)
        {
            var documentServiceExtensions = GetDocumentServiceExtensions();
            return documentServiceExtensions.UpdateFileCategories(masterIds, categoryIds, comment);
        }

        public File[] TryUpdateFileCategories(long[] masterIds, long[] categoryIds, string comment, out Exception ex)
        {
            var f = new Func<File[]>(() => UpdateFileCategories(masterIds, categoryIds, comment));

            var myUpdatedFiles = f.TryReturnException(out ex);

            return myUpdatedFiles;
        }

        public Folder[] UpdateFolderCategories(long[] masterIds, long[] categoryIds)
        {
            return GetDocumentServiceExtensions().UpdateFolderCategories(masterIds, categoryIds);
        }

        public Folder[] TryUpdateFolderCategories(long[] folderIds, long[] categoryIds, out Exception ex)
        {
            var f = new Func<Folder[]>(() => UpdateFolderCategories(folderIds, categoryIds));

            var myUpdatedFolders = f.TryReturnException(out ex);

            return myUpdatedFolders;
        }

        public void UpdateFolderProperties(IEnumerable<FolderPropertyValues> folderPropertyValues)
        {
            var masterIds = folderPropertyValues.Select(fpv => fpv.Id);
            var propertyValues = folderPropertyValues.Select(filePropertyValue => filePropertyValue.ToPropInstParamArray());
            var documentServiceExtensions = GetDocumentServiceExtensions();

            documentServiceExtensions.UpdateFolderProperties(masterIds.ToArray(), propertyValues.ToArray());
        }

        public void TryUpdateFolderProperties(IEnumerable<FolderPropertyValues> folderPropertyValues, out Exception ex)
        {
            new Action(() => UpdateFolderProperties(folderPropertyValues)).TryException(out ex);
        }

        public Job AddJob(string type, string desc, IEnumerable<JobParam> jobParams, int nPriority)
        {
            var jobService = GetJobService();

            return jobService.AddJob(type, desc, jobParams.ToArray(), nPriority);
        }

        public Job TryAddJob(string type, string desc, IEnumerable<JobParam> jobParams, int nPriority, out SoapException soapEx, out Exception ex)
        {
            var f = new Func<Job>(() => AddJob(type, desc, jobParams, nPriority));

            return f.TryReturnException2(out soapEx, out ex);
        }

        public Item TryGetLatestItemByItemMasterId(long masterId, out Exception ex)
        {
            var f = new Func<Item>(() => GetLatestItemByItemMasterId(masterId));

            return f.TryReturnException(out ex);
        }

        public Item GetLatestItemByItemMasterId(long masterId)
        {
            return GetItemServcie().GetLatestItemByItemMasterId(masterId);
        }

        public IEnumerable<CustEntDef> GetAllCustomEntityDefinitions()
        {
            var customEntService = GetCustomEntityService();
            return customEntService.GetAllCustomEntityDefinitions();
        }

        public IEnumerable<CustEntDef> TryGetAllCustomEntityDefinitions(out Exception ex)
        {
            var f = new Func<IEnumerable<CustEntDef>>(GetAllCustomEntityDefinitions);

            return f.TryReturnException(out ex);
        }

        private DocumentService GetDocumentService()
        {
            return _webServiceMgr.DocumentService;
        }

        private NumberingService GetNumberingService()
        {
            return _webServiceMgr.NumberingService;
        }

        private DocumentServiceExtensions GetDocumentServiceExtensions()
        {
            return _webServiceMgr.DocumentServiceExtensions;
        }

        private FilestoreService GetFileStoreService()
        {
            return _webServiceMgr.FilestoreService;
        }

        private JobService GetJobService()
        {
            return _webServiceMgr.JobService;
        }

        private PropertyService GetPropertyService()
        {
            return _webServiceMgr.PropertyService;
        }

        private CategoryService GetCategoryService()
        {
            return _webServiceMgr.CategoryService;
        }

        private ItemService GetItemServcie()
        {
            return _webServiceMgr.ItemService;
        }

        private CustomEntityService GetCustomEntityService()
        {
            return _webServiceMgr.CustomEntityService;
        }
    }
}
