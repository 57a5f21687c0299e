/*
 * Puts file operations behind an interface: existence check, text reading, deletion and a skip
 * decision per path.
 */
namespace dataStandard.UI
{
    public interface IFile
    {
        bool Exists(string path);
        string ReadAllText(string filename);
        bool SkipForNotExistingFile(string path);
        void DeleteFile(string path);
    }
}
