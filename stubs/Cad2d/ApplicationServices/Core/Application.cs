// Stand-in for the 2D CAD program's core application: its alert box writes to the command line.
namespace Autodesk.AutoCAD.ApplicationServices.Core
{
    public static class Application
    {
        public static void ShowAlertDialog(string message)
        {
            System.Console.WriteLine("** " + message);
        }
    }
}
