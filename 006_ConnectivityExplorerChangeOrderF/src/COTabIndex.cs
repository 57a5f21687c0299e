/*
 * Tab positions of a change order view, fixed from 0 to 5.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    public enum COTabIndex
    {
        GeneralTab = 0,
        ItemsTab = 1,
        CommentsTab = 2,
        FilesTab = 3,
        RoutingTab = 4,
        StatusTab = 5
    };
}
