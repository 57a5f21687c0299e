/*
 * Declares lookups for the PowerShell add-in directories, the configuration directory, a
 * configuration file by name, and the full file names for save-copy-as and four design-tool cases.
 */
using System.Collections.Generic;

namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// Where the dialog's scripts and layout files are found.
    /// </summary>
    public interface IVdsConfigurationManager
    {
        IEnumerable<string> GetPowershellAddinDirectories();
        string GetConfigurationDirectory();
        string GetConfigurationFile(string fileName);
        string GetSaveCopyAsFullFileName();
        string GetTubeAndPipeFullFileName();
        string GetFrameGeneratorFullFileName();
        string GetDesignAcceleratorFullFileName();
        string GetCableAndHarnessFullFileName();
    }
}
