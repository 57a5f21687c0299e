// Stand-in for the PDM desktop client's ownership dialogs: the ownership of one entity.
namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class EntityOwnershipDataModel
    {
    }
}
