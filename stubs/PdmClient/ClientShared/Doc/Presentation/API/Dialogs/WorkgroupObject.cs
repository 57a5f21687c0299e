// Stand-in for the PDM desktop client's ownership dialogs: a workgroup in a list.
namespace Connectivity.ClientShared.Doc.Presentation.API.Dialogs
{
    public class WorkgroupObject
    {
    }
}
