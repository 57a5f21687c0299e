// Stand-in for the PDM desktop client's common controls: tab control decoration.
namespace Connectivity.Common
{
    public class TabDecorator
    {
    }
}
