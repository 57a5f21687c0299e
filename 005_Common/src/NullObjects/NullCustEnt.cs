/*
 * Empty CustEnt subclass marked with INullObject to represent no entity.
 */
using Autodesk.Connectivity.WebServices;

namespace Common.NullObjects
{
    public class NullCustEnt : CustEnt, INullObject
    {
    }
}
