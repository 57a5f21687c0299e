// Stand-in for the PDM desktop client's change-order comment board: a comment board as an explorer object.
namespace Connectivity.Explorer.ChangeOrderObjects.Forum
{
    public class MessageBoardExplorerObject
    {
    }
}
