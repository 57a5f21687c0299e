/*
 * Kinds of change order operation, numbered from 1, so 0 matches none.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    public enum ChangeOrderOperations
    {
        WorkflowTransaction = 1,
        AllowEdit = 2,
        GeneralOperation = 3,
        Delete = 4,
        Create = 5,
        Edit = 6
    }
}
