// Stand-in for the PDM desktop client's document commands: layouts of a relationship grid.
namespace Connectivity.Explorer.DocumentPS
{
    public enum EViewOptions
    {
    }
}
