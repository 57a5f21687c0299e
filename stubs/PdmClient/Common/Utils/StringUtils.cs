// Stand-in for the PDM desktop client's common utilities: string helpers.
namespace Connectivity.Common.Utils
{
    public static class StringUtils
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
