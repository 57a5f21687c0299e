// Stand-in for the 3D CAD program's API: holds the active project.
namespace Inventor
{
    public class DesignProjectManager
    {
        public DesignProject ActiveDesignProject { get; } = new DesignProject();
    }
}
