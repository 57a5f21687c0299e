// Stand-in for the OLE picture interface that the 3D CAD program's icons use.
namespace stdole
{
    public interface IPictureDisp
    {
    }
}
