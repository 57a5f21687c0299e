// Stand-in for the PDM desktop client's common controls: a two-colour gradient.
namespace Connectivity.Common
{
    public class BlendFill
    {
    }
}
