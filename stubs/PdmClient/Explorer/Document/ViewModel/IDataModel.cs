// Stand-in for the PDM desktop client's document explorer part: a dialog data model.
namespace Connectivity.Explorer.Document.ViewModel
{
    public interface IDataModel
    {
    }
}
