/*
 * Declares the file operations the CAD plug-ins run against the server by server path. It covers
 * finding a file and its iteration, reading its state, its checked-out owner, and whether a local
 * checksum matches the latest version. It also covers adding, checking out and checking in files,
 * setting properties, downloading related drawings, and category lookups.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using File = Autodesk.Connectivity.WebServices.File;
using Folder = Autodesk.Connectivity.WebServices.Folder;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// File operations of the CAD plug-ins against the PDM server.
    /// </summary>
    public interface IVaultUtils
    {
        string GetCategoryNameByFileName(string filename);
        IEnumerable<CatCfg> GetCatCfgs(bool checkCache = true);
        /// <summary>
        /// Returns the state and hands back the matching FileIteration through the out parameter.
        /// </summary>
        VaultFileStateEnum GetVaultFileState(string vaultPath, out FileIteration fileIteration);
        File FindLatestFileByPath(string vaultPath);
        FileIteration GetFileIteration(File file);
        Folder GetParentFolder(string path);
        /// <summary>
        /// deleteLocal is false unless a caller passes it, here and in CheckInFile.
        /// </summary>
        FileIteration AddFile(Folder parentFolder, string comment, FilePathAbsolute filePathAbsolute, bool deleteLocal = false);
        AcquireFilesResults CheckOutFile(FileIteration fileIteration);
        FileIteration CheckInFile(FileIteration fileIteration, string strComment, FilePathAbsolute filePathAbsolute, bool deleteLocal = false);
        void UpdateFileProperties(FileIteration fileIteration, Dictionary<PropDef, object> propertiesIdValue);
        bool IsFileCheckedOutToOtherUser(string vaultPath);
        bool IsLatestVersionOfFile(string vaultPath, int localChecksum);
        AcquireFilesResults DownloadRelatedDrawings(File file, string path);
    }
}
