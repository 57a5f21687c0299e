// Stand-in for the PDM desktop client's kinds of preference folders.
namespace Connectivity.Explorer.Framework
{
    public enum EPreferenceLocationType
    {
        AppVolatile,
        AppPersistent
    }
}
