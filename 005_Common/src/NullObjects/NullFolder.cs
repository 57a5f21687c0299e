/*
 * Empty Folder subclass marked with INullObject to represent no folder.
 */
using Autodesk.Connectivity.WebServices;

namespace Common.NullObjects
{
    public class NullFolder : Folder, INullObject
    {
    }
}
