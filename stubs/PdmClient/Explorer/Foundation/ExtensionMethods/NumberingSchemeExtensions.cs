// Stand-in for the PDM desktop client's foundation extension methods: numbering-scheme helpers.
using Connectivity.Request.Foundation.Numbering;

namespace Connectivity.Explorer.Foundation.ExtensionMethods
{
    public static class NumberingSchemeExtensions
    {
        public static bool IsOfCategory(this INumberingScheme scheme, SchemeCategory category)
        {
            return scheme.Category == category;
        }
    }
}
