// Stand-in for the 2D CAD program's COM application object.
namespace Autodesk.AutoCAD.Interop
{
    public class AcadApplication
    {
        public AcadPreferences Preferences { get; } = new AcadPreferences();
    }
}
