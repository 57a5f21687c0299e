// Stand-in for the PDM server's numbering service: the numbering schemes of an entity class.
using System.Linq;

namespace Autodesk.Connectivity.WebServices
{
    public class NumberingService : WebServiceBase
    {
        public NumSchm[] GetNumberingSchemes(string entityClassId, NumSchmType numSchmType)
        {
            return Store.NumSchms.Where(s => Store.NumSchmEntityClasses[s.SchmID] == entityClassId
                                             && (numSchmType != NumSchmType.Activated || s.IsAct)).ToArray();
        }
    }
}
