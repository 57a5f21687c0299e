// Stand-in for the PDM desktop client's marker of a view's data model.
namespace Connectivity.Explorer.Framework
{
    public interface IExplorerDataModel
    {
    }
}
