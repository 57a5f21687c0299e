/*
 * Empty File subclass marked with INullObject to represent no file.
 */
using Autodesk.Connectivity.WebServices;

namespace Common.NullObjects
{
    public class NullFile : File, INullObject
    {
    }
}
