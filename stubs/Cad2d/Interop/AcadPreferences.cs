// Stand-in for the 2D CAD program's COM preferences.
namespace Autodesk.AutoCAD.Interop
{
    public class AcadPreferences
    {
        public AcadPreferencesOpenSave OpenSave { get; } = new AcadPreferencesOpenSave();
    }
}
