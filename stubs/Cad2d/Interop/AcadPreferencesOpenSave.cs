// Stand-in for the 2D CAD program's COM open-and-save preferences.
namespace Autodesk.AutoCAD.Interop
{
    public class AcadPreferencesOpenSave
    {
        public AcSaveAsType SaveAsType { get; } = AcSaveAsType.acNative;
    }
}
