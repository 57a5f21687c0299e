// Stand-in for the 2D CAD program's COM file formats of a save.
namespace Autodesk.AutoCAD.Interop
{
    public enum AcSaveAsType
    {
        acNative
    }
}
