// Stand-in for the 3D CAD program's API: the folders of the active project.
namespace Inventor
{
    public class FileLocations
    {
        private readonly DesignProjectManager _projects;

        internal FileLocations(DesignProjectManager projects)
        {
            _projects = projects;
        }

        public string Workspace => _projects.ActiveDesignProject.WorkspacePath;
    }
}
