// Stand-in for the 3D CAD program's API: the project that says where files and their PDM folders are.
namespace Inventor
{
    public class DesignProject
    {
        public string FullFileName { get; set; }

        public MultiUserModeEnum ProjectType { get; set; }

        public string WorkspacePath { get; set; }

        public string VaultVirtualPath { get; set; }
    }
}
