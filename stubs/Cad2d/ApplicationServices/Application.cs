// Stand-in for the 2D CAD program's application object: its document manager and its COM application.
namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object AcadApplication { get; } = new Interop.AcadApplication();
    }
}
