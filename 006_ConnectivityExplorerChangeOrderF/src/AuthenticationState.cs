/*
 * Four authentication outcomes; None, being first, is the enum's default value 0.
 */
namespace Connectivity.Explorer.ChangeOrderFW
{
    public enum AuthenticationState
    {
        None,
        Fail,
        Cancel,
        Succeed,
    }
}
