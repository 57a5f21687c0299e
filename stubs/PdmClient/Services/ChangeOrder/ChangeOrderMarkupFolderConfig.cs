// Stand-in for the PDM desktop client's change-order services: where markups of change-order files are stored.
namespace Connectivity.Services.ChangeOrder
{
    public enum ChangeOrderMarkupFolderConfig
    {
        /// <summary>The folder the user picks each time.</summary>
        UserSelectedFolder,
        /// <summary>The folder the administrator configured.</summary>
        ConfiguredFolder,
        CustomizedFolder = ConfiguredFolder,
        /// <summary>The folder of the marked-up file.</summary>
        SourceFileFolder,
        ProjectWorkingFolder = SourceFileFolder
    }
}
