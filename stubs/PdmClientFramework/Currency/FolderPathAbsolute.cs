// Stand-in for the PDM client framework's absolute local folder path.
namespace Autodesk.DataManagement.Client.Framework.Currency
{
    public class FolderPathAbsolute
    {
        public FolderPathAbsolute(string path)
        {
            FullPath = path;
        }

        public string FullPath { get; }

        public override string ToString()
        {
            return FullPath;
        }
    }
}
