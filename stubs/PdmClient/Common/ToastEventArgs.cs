// Stand-in for the PDM desktop client's common controls: the notice a click came from.
namespace Connectivity.Common
{
    public class ToastEventArgs
    {
    }
}
