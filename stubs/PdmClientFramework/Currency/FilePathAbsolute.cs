// Stand-in for the PDM client framework's absolute local file path.
namespace Autodesk.DataManagement.Client.Framework.Currency
{
    public class FilePathAbsolute
    {
        public FilePathAbsolute(string path)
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
