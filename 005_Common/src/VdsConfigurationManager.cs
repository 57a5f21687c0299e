/*
 * Resolves the directories and files the client reads its configuration from, preferring the paths
 * named in IAppSettings and falling back to fixed defaults under the common application data
 * folder. Each getter reads a setting, expands its leading placeholder with SubstitutedPathName,
 * and checks the result with IFsUtils.Exists. Any exception along the way, such as a failed
 * settings lookup, is logged and swallowed, so the default is used instead. Default paths are
 * returned without an existence check, so callers may receive paths that do not exist.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using log4net;

namespace Common
{
    [ExcludeFromCodeCoverage]
    public class VdsConfigurationManager : IVdsConfigurationPath
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        readonly IAppSettings _appSettings;
        private readonly IFsUtils _fsUtils;
        /// <summary>
        /// The defaults keep the %CommonAppDataFolder% placeholder and are expanded each time they
        /// are used.
        /// </summary>
        private string _defaultPowershellAddinDirectory =
            @"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault\addinVault";
        private string _defaultConfigurationDirectory =
            @"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault\Configuration";

        private string _defaultVaultDirectory =
            @"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault";

        private string _defaultMenuDirectory =
            @"%CommonAppDataFolder%\Autodesk\Vault 2021\Extensions\DataStandard\Vault\addinVault\Menus";


        public VdsConfigurationManager(IAppSettings appSettings, IFsUtils fsUtils)
        {
            _appSettings = appSettings;
            _fsUtils = fsUtils;
            
        }


        public string DefaultPowershellAddinDirectory => _defaultPowershellAddinDirectory;


        /// <summary>
        /// The default directory always comes first, and the configured one is added after it only
        /// when it exists, so the list holds one or two entries.
        /// </summary>
        public IEnumerable<string> GetPowershellAddinDirectories()
        {
            var names = new List<string> {StringExtensions.SubstitutedPathName(DefaultPowershellAddinDirectory)};

            try
            {
                var dir = _appSettings.AddinDirectory.SubstitutedPathName();
                if (_fsUtils.Exists(dir))
                    names.Add(dir);
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }

            return names;
        }


        /// <summary>
        /// Returns the configured views directory when it exists, otherwise the expanded default
        /// configuration directory.
        /// </summary>
        public string GetConfigurationDirectory()
        {
            try
            {
                var path = StringExtensions.SubstitutedPathName(_appSettings.ViewsDirectory);
                if (_fsUtils.Exists(path))
                    return path;
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }
            return StringExtensions.SubstitutedPathName(_defaultConfigurationDirectory);
        }

        /// <summary>
        /// Checks the file itself, not just its folder: if the configured folder lacks fileName,
        /// the path in the default folder is returned whether or not the file exists there.
        /// </summary>
        public string GetConfigurationFile(string fileName)
        {
            try                
            {
                var dir = StringExtensions.SubstitutedPathName(_appSettings.ViewsDirectory);
                var path = Path.Combine(dir, fileName);
                if (_fsUtils.Exists(path))
                        return path;
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }
            return Path.Combine(StringExtensions.SubstitutedPathName(_defaultConfigurationDirectory), fileName);
        }

        /// <summary>
        /// Works like GetConfigurationFile but is rooted in the configured vault directory, with
        /// the default vault directory as the fallback.
        /// </summary>
        public string GetVaultDirectoryFile(string fileName)
        {
            try               
            {
                var dir = StringExtensions.SubstitutedPathName(_appSettings.VaultDirectory);
                var path = Path.Combine(dir, fileName);
                if (_fsUtils.Exists(path))
                    return path;
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }
            return Path.Combine(StringExtensions.SubstitutedPathName(_defaultVaultDirectory), fileName);
        }
        /// <summary>
        /// Works like GetConfigurationFile but is rooted in the configured menus directory, with
        /// the default menu directory as the fallback.
        /// </summary>
        public string GetMenuDirectoryFile(string fileName)
        {
            try                
            {
                var dir = StringExtensions.SubstitutedPathName(_appSettings.MenusDirectory);
                var path = Path.Combine(dir, fileName);
                if (_fsUtils.Exists(path))
                    return path;
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }
            return Path.Combine(StringExtensions.SubstitutedPathName(_defaultMenuDirectory), fileName);
        }
        
        public string GetVaultDirectory()
        {
            try
            {
                var path = StringExtensions.SubstitutedPathName(_appSettings.VaultDirectory);
                if (_fsUtils.Exists(path))
                    return path;
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }
            return StringExtensions.SubstitutedPathName(_defaultVaultDirectory);
        }


        public string GetVaultTabDirectory(string directoryName)
        {
            try
            {                
                var dir = StringExtensions.SubstitutedPathName(_appSettings.ViewsDirectory);
                var path = Path.Combine(dir, directoryName);
                // A tab directory counts only when it holds at least one file directly; one that
                // holds only subfolders falls back to the default.
                if (_fsUtils.Exists(path) && !IsDirectoryEmpty(path))
                    return path;
            }
            catch(System.Exception ex)
            {
                log.Error(ex);
            }
            return Path.Combine(StringExtensions.SubstitutedPathName(_defaultConfigurationDirectory), directoryName);
        }

        bool IsDirectoryEmpty(string path)
        {
            // Reads the disk directly rather than through _fsUtils; if path names a file, which
            // Exists also accepts, EnumerateFiles throws and the caller's catch returns the
            // default.
            return Directory.EnumerateFiles(path).Any() == false;
        }
    }
}
