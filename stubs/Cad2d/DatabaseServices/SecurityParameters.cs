// Stand-in for the 2D CAD program's drawing security settings (password, signature); the stand-in keeps none.
namespace Autodesk.AutoCAD.DatabaseServices
{
    public class SecurityParameters
    {
    }
}
