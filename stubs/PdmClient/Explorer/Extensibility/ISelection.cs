// Stand-in for the PDM desktop client's selected object.
namespace Autodesk.Connectivity.Explorer.Extensibility
{
    public interface ISelection
    {
        long Id { get; }

        SelectionTypeId TypeId { get; }
    }
}
