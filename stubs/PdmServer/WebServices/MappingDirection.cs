// Stand-in for the PDM server's web-service enumeration: whether a mapping reads from or writes to the file.
namespace Autodesk.Connectivity.WebServices
{
    public enum MappingDirection
    {
        Read,
        Write
    }
}
