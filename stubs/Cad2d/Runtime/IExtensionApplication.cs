// Stand-in for the 2D CAD program's contract of a loaded extension.
namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();

        void Terminate();
    }
}
