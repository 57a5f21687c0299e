/*
 * Gives the UI one entry point to the server connection taken from the supplied security info.
 * File acquire and check-in go through the connection's file manager, while numbering schemes,
 * categories, property definitions, server configuration and options come straight from the web
 * service manager's services. Four lookups are memoised through a shared cache, and BuildCacheKey
 * separates them by type, server and vault. The service calls use the connection or manager
 * without a null check, so callers should test IsConnected first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Connectivity.Explorer.ExtensibilityTools;
using Autodesk.Connectivity.WebServices;
using Autodesk.DataManagement.Client.Framework.Currency;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Connections;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Autodesk.DataManagement.Client.Framework.Vault.Results;
using Autodesk.DataManagement.Client.Framework.Vault.Settings;
using Autodesk.Connectivity.WebServicesTools;
using dataStandard.Interfaces.Interfaces;


namespace dataStandard.UI.NumberingScheme
{
    // This class is used to call Vault EWS directly that is represented by web serice manager
    class VaultServices : IVaultServices, ICacheKey
    {
        /// <summary>
        /// Read only in the constructor, to obtain the connection.
        /// </summary>
        private readonly IVaultSecurityInfo _vaultSecurityInfo;

        private readonly Connection _vaultConnection;
        private readonly WebServiceManager _vaultWebServiceManager;

        /// <summary>
        /// With null security info, or one without a connection (not signed in), the connection and
        /// service manager stay unset: IsConnected is then false, and the other members rely on them.
        /// </summary>
        public VaultServices(IVaultSecurityInfo vaultSecurityInfo)
        {
            _vaultSecurityInfo = vaultSecurityInfo;
            if (_vaultSecurityInfo != null)
            {
                // The cast throws if the connection is another implementation; a null connection
                // stays null, and the null-conditional below then leaves the manager unset.
                _vaultConnection = (Connection)_vaultSecurityInfo.Connection;
                _vaultWebServiceManager = _vaultConnection?.WebServiceManager;
            }          
        }

        /// <summary>
        /// Maps an authentication-type name to a web-service flag. "AnonymousAuthType" gives
        /// AutodeskIdentityService, and any unrecognised name, including null, falls to Standard;
        /// for example, "Kerberos" gives Standard.
        /// </summary>
        private AuthenticationFlags GetAuthenticationFlagType(string authType)
        {
            AuthenticationFlags flag;
            switch (authType)
            {
                case "VaultAuthType":
                    flag = AuthenticationFlags.Standard;
                    break;
                case "WindowsAuthType":
                    flag = AuthenticationFlags.WindowsAuthentication;
                    break;
                case "AnonymousAuthType":
                    flag = AuthenticationFlags.AutodeskIdentityService;
                    break;
                default:
                    flag = AuthenticationFlags.Standard;
                    break;
            }
            return flag;
        }

        public WebServiceManager VaultWebServiceManager => _vaultWebServiceManager;

        // Used in CheckInWindow.xaml.cs
        // ReSharper disable once UnusedMember.Global
        public Connection Connection => _vaultConnection;

        /// <summary>
        /// Builds a new explorer utility from the connection on every read.
        /// </summary>
        public IExplorerUtil ExplorerUtil => ExplorerLoader.GetExplorerUtil(_vaultConnection);

        /// <summary>
        /// Downloads or checks out the files of the settings through the connection's file manager.
        /// </summary>
        public AcquireFilesResults AcquireFiles(AcquireFilesSettings settings)
        {
            // Forwards the settings unchanged to the connection's file manager and returns its
            // results.
            return _vaultConnection.FileManager.AcquireFiles(settings);
        }

        public FileIteration CheckInFile(FileIteration fileIteration, string comment, bool keepCheckedOut, FileAssocParam[] associations, BOM bom, bool copyBom, string newFileName, FileClassification classification, bool hidden, FilePathAbsolute filePath)
        {
            return _vaultConnection.FileManager.CheckinFile(fileIteration, comment, keepCheckedOut, associations, bom, copyBom, newFileName, classification, hidden, filePath);
        }

        public string GenerateFileNumber(long schemeId, string[] fieldInputs)
        {
            // A null or empty input array is replaced by one empty string, so null becomes [""]
            // and the service always receives at least one input.
            var inputs = (fieldInputs != null && fieldInputs.Length > 0) ? fieldInputs : new[] {""};
            return _vaultWebServiceManager.DocumentService.GenerateFileNumber(schemeId, inputs);
        }

        public IEnumerable<NumSchm> GetNumberingSchemesByType(NumSchmType numSchmType)
        {
            // Only numbering schemes for the file entity class are requested.
            const string entityClass = "FILE";
            return _vaultWebServiceManager.NumberingService.GetNumberingSchemes(entityClass, numSchmType);
        }

        public bool IsConnected()
        {
            // False when there is no connection at all, as well as when the connection reports it
            // is disconnected.
            return _vaultConnection != null && _vaultConnection.IsConnected;
        }
        
        public CatCfg TryGetCategoryConfigurationById(long id, string[] behClassNames)
        {
            return _vaultWebServiceManager.CategoryService.GetCategoryConfigurationById(id, behClassNames);
        }

        public PropDefInfo[] GetPropertyDefinitionInfosByEntityClassId(string entityClassId, IEnumerable<long> propDefIds)
        {
            // A null id sequence is passed to the service as null rather than as an empty array.
            return
                _vaultWebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId(entityClassId,
                    propDefIds?.ToArray());
        }

        public ServerCfg GetServerConfiguration()
        {
            return _vaultWebServiceManager.AdminService.GetServerConfiguration();
        }

        public Cat GetCategoryByFileName(string fileName)
        {
            // This initial object is replaced through the out argument of the search call.
            var srchStatus = new SrchStatus();
            var propDefes = GetPropertyDefinitionsByEntityClassId("FILE");
            // Single throws unless exactly one file property definition has the system name
            // "ClientFileName".
            var propDef = propDefes.Single(n => n.SysName == "ClientFileName");
            var srchCond = new SrchCond
            {
                PropDefId = propDef.Id,
                PropTyp = PropertySearchType.SingleProperty,
                SrchTxt = fileName,
                SrchOper = (int) PropertySearchOperator.Equals,
                SrchRule = SearchRuleType.Must
            };
            // An empty bookmark starts the search at its first page, and only that page is read.
            var bookmark = "";
            var autodeskFiles = _vaultWebServiceManager.DocumentService.FindFilesBySearchConditions(
                new[] {srchCond}, null, null, false, true, ref bookmark, out srchStatus);
            // A null result means no match and returns null; otherwise the first found file's
            // category id and name are copied into a new Cat.
            return autodeskFiles != null
                ? new Cat { Id = autodeskFiles[0].Cat.CatId, Name = autodeskFiles[0].Cat.CatName }
                : null;
        }

        public IEnumerable<Cat> GetAllFileCategories(bool checkCache = true)
        {
            // The cached delegate calls this method again with checkCache false, and only that
            // path reaches the service, so passing false bypasses the cache entirely.
            if (checkCache)
            {
                var cache = Cache.GetInstance;
                return cache.InvokeCached<IEnumerable<Cat>>(() => 
                    GetAllFileCategories(checkCache:false));
            }
            
            // Get all file category
            var categoryService = _vaultWebServiceManager.CategoryService;
            return categoryService.GetCategoriesByEntityClassId(
                    "FILE", true);
        }

        public string GetCategoryNameByFileName(string filename)
        {
            var category = GetCategoryByFileName(filename);
            // No match gives an empty string rather than null.
            return category == null ? "" : category.Name;
        }

        /// <summary>
        /// The type, server and vault make the key, so another vault's results are not reused.
        /// </summary>
        public void BuildCacheKey(CacheKeyBuilder builder)
        {
           // Without a connection, both the server and vault parts of the key are null.
           builder.By(GetType()).By(_vaultConnection?.Server).By(_vaultConnection?.Vault);
        }

        public IEnumerable<PropDef> GetPropertyDefinitionsByEntityClassId(string entityClassId, bool checkCache = true)
        {
            // Same cache pattern as the category lookup; note that GetCategoryByFileName reaches
            // this method through the cached path.
            if (checkCache)
            {
                var cache = Cache.GetInstance;
                return cache.InvokeCached<IEnumerable<PropDef>>(()
                    => GetPropertyDefinitionsByEntityClassId(entityClassId, checkCache:false));
            }
            return _vaultWebServiceManager.PropertyService.GetPropertyDefinitionsByEntityClassId(entityClassId);
        }

        public IEnumerable<PropDefInfo> GetAllPropertyDefinitionInfosByEntityClassId(string entityClassId, bool checkCache = true)
        {
            if (checkCache)
            {
                // Same cache pattern; the service is asked with a null id list.
                var cache = Cache.GetInstance;
                return cache.InvokeCached<IEnumerable<PropDefInfo>>(()
                    => GetAllPropertyDefinitionInfosByEntityClassId(entityClassId, checkCache:false));
            }
            return _vaultWebServiceManager.PropertyService.GetPropertyDefinitionInfosByEntityClassId(entityClassId, null);            
        }

        public IEnumerable<CatCfg> GetCatCfgs(bool checkCache = true)
        {
            if (checkCache)
            {
                var cache = Cache.GetInstance;
                return cache.InvokeCached<IEnumerable<CatCfg>>(()
                    => GetCatCfgs(checkCache:false ));
            }
            // Returns only the file-class category configurations that have the
            // "UserDefinedProperty" behavior.
            return _vaultWebServiceManager.CategoryService.GetCategoryConfigurationsByBehaviorNames("FILE", true, new[] {"UserDefinedProperty"});
        }

        public string GetVaultOption(string optionName)
        {
            // Passes the option name straight to the service and returns its value uncached.
            return _vaultWebServiceManager.KnowledgeVaultService.GetVaultOption(optionName);
        }
    }
}
