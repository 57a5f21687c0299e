// Stand-in for the PDM server's web-service enumeration: whether a state change needs a change order.
namespace Autodesk.Connectivity.WebServices
{
    public enum RestrictLifecycleChange
    {
        Unrestricted,
        True,
        UnlessOverridenByAdmin
    }
}
