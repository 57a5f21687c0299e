// Stand-in for the PDM desktop client's numbering requests: a numbering scheme of the server.
using Autodesk.Connectivity.WebServices;

namespace Connectivity.Request.Foundation.Numbering
{
    public class NumberingScheme : INumberingScheme
    {
        public NumberingScheme(NumSchm scheme, SchemeCategory category)
        {
            SchemeID = scheme.SchmID;
            Name = scheme.Name;
            Category = category;
        }

        public long SchemeID { get; private set; }

        public string Name { get; private set; }

        public SchemeCategory Category { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
