// Stand-in for the 2D CAD program's modeless operation event delegate.
namespace Autodesk.AutoCAD.ApplicationServices
{
    public delegate void ModelessOperationEventHandler(object sender, ModelessOperationEventArgs e);
}
