// Stand-in for the PDM desktop client's explorer framework: one registered extension tab page.
namespace Connectivity.Explorer.Framework
{
    public class TabPageDescription
    {
    }
}
