/*
 * Declares the Vault server operations the addin uses, with the objects they run over. These cover
 * lookups, downloads, additions, moves, renames, checkout and checkin of files, folders, custom
 * entities and items, along with categories, numbering schemes, properties and jobs. Most
 * operations come in two forms: a plain one, and a Try form with an extra out Exception. The
 * contract passes the exception to Try callers and leaves what the return value holds in that case
 * to the implementation. The entity types come from Autodesk.Connectivity.WebServices.
 */
using Autodesk.Connectivity.Explorer.Extensibility;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using System;
using System.Collections.Generic;
using System.Web.Services.Protocols;

namespace Common.Vault
{
    public interface IVaultServices
    {
        /// <summary>
        /// These are the handles beneath the operations: the web-service manager, the explorer
        /// application and utilities, the login's server and vault names, and the framework
        /// connection.
        /// </summary>
        WebServiceManager WebServiceManager { get; }
        IApplication Application { get; }
        ILoginCredentials LoginCredentials { get; }
        IExplorerUtil ExplorerUtil { get; }
        Connection VaultConnection { get; }

        /// <summary>
        /// File here is the Vault web-service File type, not System.IO.File, because only System is
        /// imported. Adding a System.IO using would make the name ambiguous.
        /// </summary>
        IEnumerable<File> FindLatestFilesByPaths(IEnumerable<string> paths);
        /// <summary>
        /// Try forms take the same arguments plus a trailing out Exception, and a caller learns of
        /// a failure through that out value.
        /// </summary>
        IEnumerable<File> TryFindLatestFilesByPaths(IEnumerable<string> paths, out Exception ex);

        IEnumerable<Folder> FindFoldersByPaths(IEnumerable<string> paths);
        IEnumerable<Folder> TryFindFoldersByPaths(IEnumerable<string> paths, out Exception ex);

        Folder FindFolderByPath(string strPath);
        Folder TryFindFolderByPath(string strPath, out Exception ex);

        /// <summary>
        /// Unlike its neighbours, this lookup has no Try counterpart.
        /// </summary>
        Folder FindDeepestExistingFolderByPath(string strFolderPath);

        /// <summary>
        /// Both forms take the numbering scheme id first. The plain form takes a string array, and
        /// the Try form takes any IEnumerable of strings.
        /// </summary>
        string GenerateFileNumber(long numschmId, string[] inputStrings);
        string TryGenerateFileNumber(long numschmId, IEnumerable<string> inputStrings, out Exception ex);

        Folder GetRootFolder(out Exception ex);
        Folder TryGetRootFolder();

        /// <summary>
        /// Two id kinds appear in this interface. File ids go to GetFileById, DownloadFile,
        /// CheckoutFile and GetFileAssociations. File master ids go to the master-id lookups,
        /// moves, renames, undo checkout, checkin and file category updates. Both are long, so the
        /// compiler will not catch one passed for the other.
        /// </summary>
        File GetFileById(long nFileId);
        File TryGetFileById(long nFileId, out Exception ex);

        File GetLatestFileByMasterId(long nMasterId);
        File TryGetLatestFileByMasterId(long nMasterId, out Exception ex);

        IEnumerable<Folder> GetFoldersByFileMasterId(long nMasterId);
        IEnumerable<Folder> TryGetFoldersByFileMasterId(long nMasterId, out Exception ex);

        Folder GetFolderById(long folderId);
        Folder TryGetFolderById(long folderId, out Exception ex);

        /// <summary>
        /// The content comes back whole as a byte array, so the entire file is held in memory at
        /// once.
        /// </summary>
        byte[] DownloadFile(long fileId, bool allowSync, long size);
        byte[] TryDownloadFile(long fileId, bool allowSync, long size, out Exception ex);

        IEnumerable<File> GetLatestFilesByFolderId(long folderId, bool includeHidden);
        IEnumerable<File> TryGetLatestFilesByFolderId(long folderId, bool includeHidden, out Exception ex);

        /// <summary>
        /// Besides the returned File, the file content comes back through the out ByteArray.
        /// </summary>
        File UndoCheckoutFile(long fileMasterId, out ByteArray fileContents);
        File TryUndoCheckoutFile(long fileMasterId, out ByteArray fileContents, out Exception ex);

        IEnumerable<CustEnt> GetCustomEntitiesByIds(IEnumerable<long> custEntIds);
        IEnumerable<CustEnt> TryGetCustomEntitiesByIds(IEnumerable<long> custEntIds, out Exception ex);

        CustEnt GetCustomEntityById(long custEntId);
        CustEnt TryGetCustomEntityById(long custEntId, out Exception ex);

        Cat GetCategoryById(long catId);
        Cat TryGetCategoryById(long catId, out Exception ex);

        CatCfg GetCategoryConfigurationById(long id, string[] behClassNames);
        CatCfg TryGetCategoryConfigurationById(long id, string[] behClassNames, out Exception ex);

        IEnumerable<CatCfg> GetCategoryConfigurationsByBehaviorNames(string entityClassId, bool getAssignableOnly, string[] behClassNames);
        IEnumerable<CatCfg> TryGetCategoryConfigurationsByBehaviorNames(string entityClassId, bool getAssignableOnly, string[] behClassNames, out Exception ex);

        IEnumerable<NumSchm> GetNumberingSchemesByType(NumSchmType numSchmType);
        IEnumerable<NumSchm> TryGetNumberingSchemesByType(NumSchmType numSchmType, out Exception ex);

        Folder AddFolder(string strName, long nParentId, bool bIsLibrary);
        Folder TryAddFolder(string strName, long nParentId, bool bIsLibrary, out Exception ex);

        /// <summary>
        /// Adding a file takes the content as a ByteArray, together with last-write time,
        /// associations, BOM, classification and hidden flag.
        /// </summary>
        File AddFile(
            long nFolderId,
            string fileName,
            string strComment,
            DateTime dtLastWrite,
            FileAssocParam[] associations,
            BOM bom,
            FileClassification fileClass,
            bool bHidden,
            ByteArray fileContents
            );

        File TryAddFile(
            long nFolderId,
            string fileName,
            string strComment,
            DateTime dtLastWrite,
            FileAssocParam[] associations,
            BOM bom,
            FileClassification fileClass,
            bool bHidden,
            ByteArray fileContents,
            out Exception ex
            );

        CustEnt AddCustomEntity(long custEntDefId, string name);
        CustEnt TryAddCustomEntity(long custEntDefId, string name, out Exception ex);

        /// <summary>
        /// Try forms that return void, like this one, report only through their out Exception.
        /// </summary>
        void TryMoveFile(long fileMasterId, long oldFolderId, long newFolderId, out Exception ex);
        void MoveFile(long fileMasterId, long oldFolderId, long newFolderId);

        void TryMoveFolder(long folderId, long newFolderId, out Exception ex);
        void MoveFolder(long folderId, long newFolderId);

        Folder TryRenameFolder(long folderId, string newName, out Exception ex);
        Folder RenameFolder(long folderId, string newName);

        /// <summary>
        /// A file rename takes the containing folder id before the file master id. Both are long,
        /// so swapping them still compiles.
        /// </summary>
        File TryRenameFile(long folderId, long fileMasterId, string newName, out Exception ex);
        File RenameFile(long folderId, long fileMasterId, string newName);

        FileAssocArray GetFileAssociations(long fileId);
        FileAssocArray TryGetFileAssociations(long fileId, out Exception ex);

        /// <summary>
        /// CheckoutFile takes a file id, while CheckinFile takes a file master id.
        /// </summary>
        File CheckoutFile(long nFileId, CheckoutFileOptions eCheckOutFileOptions, string strMachineName, string strLocalPath, string strComment);
        File TryCheckoutFile(long nFileId, CheckoutFileOptions eCheckOutFileOptions, string strMachineName, string strLocalPath, string strComment, out Exception ex);

        File CheckinFile(
            long nFileMasterId,
            string strComment,
            bool bKeepCheckedOut,
            DateTime dtLastWrite,
            FileAssocParam[] arrAssociations,
            BOM bom,
            bool bCopyBom,
            string strNewFileName,
            FileClassification eFileClassification,
            bool bHidden,
            ByteArray fileContents
            );

        File TryCheckinFile(
            long nFileMasterId,
            string strComment,
            bool bKeepCheckedOut,
            DateTime dtLastWrite,
            FileAssocParam[] arrAssociations,
            BOM bom,
            bool bCopyBom,
            string strNewFileName,
            FileClassification eFileClassification,
            bool bHidden,
            ByteArray fileContents,
            out Exception ex
            );

        IEnumerable<CustEnt> UpdateCustomEntityCategories(IEnumerable<long> customEntityIds, IEnumerable<long> categoryIds);
        IEnumerable<CustEnt> TryUpdateCustomEntityCategories(IEnumerable<long> customEntityIds, IEnumerable<long> categoryIds, out Exception ex);

        Job AddJob(string type, string desc, IEnumerable<JobParam> jobParams, int nPriority);
        /// <summary>
        /// TryAddJob is the only Try form with two outs. It keeps a SoapException apart from the
        /// general Exception, so a SOAP fault can be inspected on its own.
        /// </summary>
        Job TryAddJob(string type, string desc, IEnumerable<JobParam> jobParams, int nPriority, out SoapException soapEx, out Exception ex);

        IEnumerable<PropDef> TryGetAllFilePropertyDefinitions(out Exception ex);
        IEnumerable<PropDef> GetAllFilePropertyDefinitions();

        IEnumerable<PropInst> TryGetAllFileProperties(long fileId, out Exception ex);
        IEnumerable<PropInst> GetAllFileProperties(long fileId);

        /// <summary>
        /// Property reads exist per entity kind (file, folder, custom entity), and also generically
        /// by entity class id string.
        /// </summary>
        IEnumerable<PropInst> GetAllCustomEntityProperties(long entityId);
        IEnumerable<PropInst> TryGetAllCustomEntityProperties(long entityId, out Exception ex);

        IEnumerable<PropDefInfo> GetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefIds);
        IEnumerable<PropDefInfo> TryGetPropertyDefinitionInfosByEntityClassId(string entityClassId, long[] propertyDefIds, out Exception ex);

        /// <summary>
        /// Here and in the category lookups, entity class ids are passed as strings, while entities
        /// are named by arrays of long ids.
        /// </summary>
        PropCompFail[] GetPropertyComplianceFailuresByEntityIds(string entityClassId, long[] entityIds, bool filterPending);
        PropCompFail[] TryGetPropertyComplianceFailuresByEntityIds(string entityClassId, long[] entityIds, bool filterPending, out Exception ex);

        long[] ApplyCategoryRules(long[] masterIds);
        long[] TryApplyCategoryRules(long[] masterIds , out Exception ex);

        Cat[] GetCategoriesByEntityClassId(string entityClassId, bool getAssignableOnly);
        Cat[] TryGetCategoriesByEntityClassId(string entityClassId, bool getAssignableOnly, out Exception ex);

        /// <summary>
        /// Category updates pair master ids with category ids. Files also take a comment and
        /// folders do not. Custom entities take IEnumerables instead of arrays.
        /// </summary>
        File[] UpdateFileCategories(long[] masterIds, long[] categoryIds, string comment);
        File[] TryUpdateFileCategories(long[] masterIds, long[] categoryIds, string comment, out Exception ex);

        IEnumerable<PropInst> TryGetAllProperties(string classId, long fileId, out Exception ex);
        IEnumerable<PropInst> GetAllProperties(string classID, long fileId);

        Item TryGetLatestItemByItemMasterId(long masterId, out Exception ex);
        Item GetLatestItemByItemMasterId(long masterId);
        
        IEnumerable<PropDef> TryGetAllPropertyDefinitions(string classId, out Exception ex);
        IEnumerable<PropDef> GetAllPropertyDefinitions(string classId);

        Folder[] UpdateFolderCategories(long[] masterIds, long[] categoryIds);
        Folder[] TryUpdateFolderCategories(long[] masterIds, long[] categoryIds, out Exception ex);

        IEnumerable<PropInst> TryGetAllFolderProperties(long folderId, out Exception ex);
        IEnumerable<PropInst> GetAllFolderProperties(long folderId);

        IEnumerable<CustEntDef> GetAllCustomEntityDefinitions();
        IEnumerable<CustEntDef> TryGetAllCustomEntityDefinitions(out Exception ex);

        /// <summary>
        /// Property writes are batched, each taking a sequence of per-entity value sets. Only the
        /// file form returns the updated Files. The folder and custom-entity forms return void, so
        /// their Try forms report only through the out Exception.
        /// </summary>
        IEnumerable<File> UpdateFilesProperties(IEnumerable<FilePropertyValues> filesPropertyValues);
        IEnumerable<File> TryUpdateFilesProperties(IEnumerable<FilePropertyValues> filesPropertyValues, out Exception ex);

        void UpdateFolderProperties(IEnumerable<FolderPropertyValues> folderPropertyValues);
        void TryUpdateFolderProperties(IEnumerable<FolderPropertyValues> folderPropertyValues, out Exception ex);

        void UpdateCustomEntityProperties(IEnumerable<CustomEntityPropertyValues> customPropertyValues);
        void TryUpdateCustomEntityProperties(IEnumerable<CustomEntityPropertyValues> customPropertyValues, out Exception ex);
    }
}
