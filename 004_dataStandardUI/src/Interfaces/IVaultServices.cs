/*
 * Declares the server calls that the dialogs and CAD plug-ins share, all over one client-framework
 * Connection with its WebServiceManager and explorer utility. Besides IsConnected, it offers file
 * numbering, category lookup by file name, property definitions by entity class, server options
 * and configuration, and acquiring and checking in files.
 */
using System.Collections.Generic;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServices;
using Autodesk.Connectivity.WebServicesTools;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// The PDM server calls the dialogs and the CAD plug-ins make over one connection.
    /// </summary>
    public interface IVaultServices
    {
        Connection Connection { get; }
        WebServiceManager VaultWebServiceManager { get; }
        IExplorerUtil ExplorerUtil { get; }
        bool IsConnected();
        /// <summary>
        /// Takes a numbering scheme id and the field inputs to generate the number from.
        /// </summary>
        string GenerateFileNumber(long schemeId, string[] fieldInputs);
        Cat GetCategoryByFileName(string fileName);
        IEnumerable<PropDefInfo> GetAllPropertyDefinitionInfosByEntityClassId(string entityClassId, bool checkCache = true);
        string GetVaultOption(string optionName);
        ServerCfg GetServerConfiguration();
        AcquireFilesResults AcquireFiles(AcquireFilesSettings settings);
        /// <summary>
        /// Every check-in argument is passed explicitly, from keepCheckedOut and the BOM to the
        /// classification, the hidden flag and the local path; none has a default.
        /// </summary>
        FileIteration CheckInFile(FileIteration fileIteration, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom, string newFileName, FileClassification classification, bool hidden, FilePathAbsolute filePath);
    }
}
