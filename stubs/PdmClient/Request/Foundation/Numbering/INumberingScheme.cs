// Stand-in for the PDM desktop client's numbering requests: a numbering scheme.
namespace Connectivity.Request.Foundation.Numbering
{
    public interface INumberingScheme
    {
        long SchemeID { get; }

        string Name { get; }

        SchemeCategory Category { get; }
    }
}
