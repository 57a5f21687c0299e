namespace dataStandard.Interfaces.Interfaces
{
    /// <summary>
    /// Path and file name of the document the dialog works on, and the mode it was opened in.
    /// </summary>
    public interface IPathAndFileNameHandler
    {
        string Path { get; set; }
        string FileName { get; set; }
        string FileNameNoExtension { get; }
        string FullFileName { get; }
        string OriginalFileName { get; }
        string OriginalFullFileName { get; set; }
        string EXT { get; }
        string WorkSpacePath { get; }
        string VaultVirtualPath { get; }
        string SuggestedVaultPath { get; }
        bool EditMode { get; }
        bool CopyMode { get; }
        bool SaveCopyAsMode { get; }
        bool IsGeneratedFileName { get; }
    }
}
