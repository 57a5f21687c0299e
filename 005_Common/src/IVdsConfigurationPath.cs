/*
 * Declares lookups for the PowerShell addin directories and for the configuration and Vault
 * directories, and paths built from a given file or directory name.
 */
using System.Collections.Generic;

namespace Common
{
    public interface IVdsConfigurationPath
    {
        IEnumerable<string> GetPowershellAddinDirectories();
        string GetConfigurationDirectory();
        string GetVaultDirectory();
        string GetConfigurationFile(string fileName);
        string GetVaultDirectoryFile(string fileName);
        string GetMenuDirectoryFile(string fileName);
        string GetVaultTabDirectory(string directoryName);
    }
}
