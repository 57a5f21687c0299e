// Stand-in for the PDM desktop client's common controls: gradient directions.
namespace Connectivity.Common
{
    public enum BlendStyle
    {
        Horizontal,
        Vertical,
        DiagonalDown
    }
}
